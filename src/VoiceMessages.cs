using System;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Cisco.Utility;
using Cisco.Unity.Connection;
using Chilkat;

namespace DordaRa
{
    /// <summary>
    /// Restores voice messages by joining WAV files with beep tones and mailing the result over
    /// SMTP to the Connection server. Temporary WAV files it creates are tracked and deleted on
    /// Dispose.
    /// </summary>
    public class VoiceMessages : IDisposable
    {
        #region Public accessors
        public string LastError { get; private set; }
        public string PathToBeepFile { get; private set; }
        private string UnityConnectionOutsideMailAddress;//Outside SMTP address for Unity Connection used when restoring messages to user
        public bool IsInitalized { get; private set; } = false;

        public int TotalMessagesSentToServer { get; private set; } = 0;
        #endregion
        #region Constructors
        public VoiceMessages(ConnectionServer pConnectionServer)
        {
            Logger.LogMethodEntry("VoiceMessages", this);
            //Ensure that the output file stream is capable of reading and writing
            if (pConnectionServer == null || pConnectionServer.DatabaseConnectionStatus != Cisco.Unity.Connection.ConnectionStatus.Connected)
                throw new ArgumentException("(error) invalid Connection Server reference passed to VoiceMessages constructor");

            //Store reference for use
            _connectionServer = pConnectionServer;

            //Find the path to the beep.wav file to concatenate with voice messages during restore
            IsInitalized = false;
            // BaseDirectory ends with a path separator, so this yields "<app
            // folder>\WavTool\beep.wav".
            PathToBeepFile = AppDomain.CurrentDomain.BaseDirectory + @"WavTool\beep.wav";
            if (!File.Exists(PathToBeepFile))
            {
                throw new Exception("(error) path to beep.wav file not found in VoiceMessages constructor:" + PathToBeepFile);
            }

            //Initalize SMTP Mail connection to Unity Server
            if (!InitMessageConnection())
            {
                // The constructor throws rather than returning an instance without a working SMTP
                // connection, so IsInitalized is true for any instance a caller holds.
                throw new Exception("Could not attach to Connection server via SMTP:" + LastError);
            }

            //Init the SMTP outside address for this server
            FetchSmtpAddressForUnityConnection();

            _temporaryFilesAllocated = new ConcurrentQueue<string>();
        }

        /// <summary>
        /// Initalize the connection to the SMTP server for message restore
        /// </summary>
        private void FetchSmtpAddressForUnityConnection()
        {
            // The outside address of the unityconnection account is the sender used when a
            // restored message has no sender address of its own.
            UnityConnectionOutsideMailAddress = _connectionServer.DatabaseFunctions.GetSingleValueFromQuery("select smtpaddress from vw_user where fn_tolower(alias)='unityconnection'", false, "");
            if(string.IsNullOrEmpty(UnityConnectionOutsideMailAddress))
            {
                Logger.Log("Error, could not fetch SMTP Address of UnityConnection user account", true, true, false,false,true,false,false);
                // Falls back to a bare name so the From header is never empty.
                UnityConnectionOutsideMailAddress = "UnityConnection";
            }
        }

        /// <summary>
        /// Called when class is destroyed by caller
        /// </summary>
        public void Dispose()
        {
            // Temporary files are removed first, then the SMTP session is closed and the mail
            // object released.
            RemoveAllTemporaryFilesInQueue();
            if(_mailMan != null)
            {
                //Terminate connection to Unity Server SMTP for Message Restore
                _mailMan.CloseSmtpConnection();
                _mailMan.Dispose();
            }
        }
        #endregion

        #region Errors
        /// <summary>
        /// Clear error string
        /// </summary>
        public void ClearErrors()
        {
            LastError = "";
        }
        #endregion

        #region Connection server SMTP connection management
        //Connection to Unity Server for Voice Message recovery
        private Chilkat.MailMan _mailMan;
        private ConnectionServer _connectionServer;
        /// <summary>
        /// Counts messages sent since the connection was last opened; SendMailToConnectionServer
        /// uses it to reset the connection periodically.
        /// </summary>
        private int _messageSetCount = 0;//Used to reset periodically counter

        /// <summary>
        /// Attempt to initalize the message connection to Unity server
        /// </summary>
        /// <returns></returns>
        private bool InitMessageConnection()
        {
            Logger.LogMethodEntry("InitMessageConnection", this);
            // The mail object is created and unlocked only once; reconnects reuse it and only
            // reopen the session.
            if (_mailMan == null)
            {
                _mailMan = new Chilkat.MailMan();
                if(!_mailMan.UnlockComponent("CHILKAT_UNLOCK_CODE_PLACEHOLDER"))
                {
                    LastError = "(error) SMTP Mail library not registered properly - unable to do message restore.  Try reinstalling CUCMU and trying again.";
                    return false;
                }
            }

            _mailMan.SmtpHost = _connectionServer.DatabaseServerName;
            _mailMan.ClearSmtpSessionLog();
            // Opening can fail when the server is unreachable; LastError then carries the
            // library's error text.
            if (!_mailMan.OpenSmtpConnection())
            {
                LastError = "(error) SMTP connection to server failed.  SMTP Session log:" + _mailMan.LastErrorText;
                return false;
            }

            IsInitalized = true;
            // A fresh connection restarts the periodic reset count.
            _messageSetCount = 0;
            return true;
        }

        /// <summary>
        /// Forcibly resrt the SMTP connection to the Connection server 
        /// </summary>
        public void ForceResetOfSmtpConnection()
        {
            Logger.LogMethodEntry("ForceResetOfSmtpConnection", this);
            // The session is reset and closed before reopening so the new connection starts with
            // no pending transaction.
            _mailMan.SmtpReset();
            _mailMan.CloseSmtpConnection();
            Thread.Sleep(4);
            if (InitMessageConnection())
                Logger.Log("    SMTP Connection established");
            else
                Logger.Log("(warning)SMTP Connection could not be reestablished in ForceResetOfSmtpConnection");
        }
        #endregion

        #region Temporary File Storage Management
        ConcurrentQueue<string> _temporaryFilesAllocated;

        /// <summary>
        /// Terminate all temporary eml and wav files created.
        /// </summary>
        private void RemoveAllTemporaryFilesInQueue()
        {
            Logger.LogMethodEntry("RemoveAllTemporaryFilesInQueue", this);
            string file;
            // Every queued file is attempted; one that cannot be deleted is logged and dropped
            // from the queue, not retried.
            while(_temporaryFilesAllocated.TryDequeue(out file))
            {
                if(File.Exists(file))
                {
                    try
                    {File.Delete(file);}
                    catch(Exception ex)
                    {
                        Logger.Log("(warning) unable to delete temporary file:" + file + ", " + ex, true, true, false, false, false, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Delete as many temporary files as possible wihtout skipping any files (if we cannot delete a file it is re-added to the queue and processing terminated)
        /// </summary>
        private void RemoveOldestTemporaryFilesInQueue()
        {
            //Remove the oldest temporary file which is not locked (in use) - do so by removing files until we can no longer delete them due to locking.
            Logger.LogMethodEntry("RemoveOldestTemporaryFilesInQueue", this);
            string file;
            // Stops at the first file that cannot be deleted and puts it back. It goes to the tail
            // of the queue, so the next pass starts with files queued after it.
            while (_temporaryFilesAllocated.TryDequeue(out file))
            {
                if (File.Exists(file))
                {
                    try
                    { File.Delete(file); }
                    catch
                    {//If we were unable to delete the file because the mail library is using it, we will just terminate this pass.
                        _temporaryFilesAllocated.Enqueue(file);
                        break;
                    }
                }
            }
        }
        #endregion
        #region Read smtp header control

        /// <summary>
        /// Fetch the MailboxStoreObject id from the target server for the user in question.  Note that not all mailstores are guaranteed to have the same mailboxId and so we cannot make these assumptions.
        /// </summary>
        /// <param name="pCxnSubscriberObjectId"></param>
        /// <param name="pMailstoreName"></param>
        /// <param name="pMailboxId"></param>
        /// <returns></returns>
        public bool GetMailboxInfoForUser(string pCxnSubscriberObjectId, out string pMailstoreName, out string pMailboxId)
        {
            //Init
            pMailboxId = "";
            pMailstoreName = "";

            //Note that we fetch the data from the database servers directly since the API requires HTTP/REST which will use locking hence not be a reliable source of information.
            string query = "SELECT vw_Subscriber.ObjectID, vw_Mailbox.MailboxID, vw_Mailbox.MailboxStoreObjectId , vw_mailboxstoremap.maildatabase FROM vw_Subscriber, vw_Mailbox, vw_MailboxStoreMap WHERE vw_Mailbox.UserObjectID=vw_Subscriber.OBjectId AND vw_MailboxStoreMap.objectId=vw_mailbox.mailboxstoreobjectid AND vw_Subscriber.objectid=?";
            DataTable dt;
            var result = _connectionServer.DatabaseFunctions.FillDataTableBlocking(query, out dt, true, pCxnSubscriberObjectId);
            // Exactly one row is required; zero or several matches are treated as failure.
            if(!result.Successful || dt.Rows.Count != 1)
            {
                LastError = "(error) in GetMailboxInfoForUser fetching data:" + result.ToString();
                Logger.Log(LastError, true, true, false, false, false, false, false);
                return false;
            }

            pMailstoreName = dt.Rows[0]["MailDatabase"].ToString();
            pMailboxId = dt.Rows[0]["MailboxId"].ToString();

            //Success
            dt.Dispose();
            return true;
        }

        /// <summary>
        /// Determine if a Cisco Unity Connection mailbox is over the receive quota for messages (in which case we need to wait until the limit drops again to restore
        /// </summary>
        /// <param name="pCxnUserObjectId">Object Id of user</param>
        /// <returns></returns>
        public bool IsMailboxOverReceiveQuota(string pCxnUserObjectId)
        {//Get mailbox info
            Logger.LogMethodEntry("IsMailboxOverRecieveQuota for User ObjectId", this);
            string mailboxId;
            string mailStoreName;

            // A failed lookup returns false, the same as "not over quota"; LastError tells the two
            // apart.
            if (!GetMailboxInfoForUser(pCxnUserObjectId,out mailStoreName, out mailboxId))
                return false;
            return IsMailboxOverReceiveQuota(mailboxId, mailStoreName);
        }

        /// <summary>
        /// Determine if a specific mailbox is over the receive quota for Voice messages
        /// </summary>
        /// <param name="pCxnMailboxId">Mailbox Id of porfile from which we should load quota information</param>
        /// <param name="pMailstoreName">Target mailstore on which the mailbox lives</param>
        /// <returns></returns>
        public bool IsMailboxOverReceiveQuota(string pCxnMailboxId, string pMailstoreName)
        {//Get profile information for this mailbox
            Logger.LogMethodEntry("IsMailboxOverReceiveQuota for mailboxId", this);
            //The mailstore name is used as a database qualifier and cannot be passed as a parameter
            if (string.IsNullOrEmpty(pMailstoreName) || !Regex.IsMatch(pMailstoreName, "^[A-Za-z0-9_]+$"))
            {
                LastError = "(error) invalid mailstore name passed to IsMailboxOverReceiveQuota:" + pMailstoreName;
                Logger.Log(LastError, true, true, false, false, false, false, false);
                return false;
            }
            // Example: mailstore "UnityMbxDb1" gives "SELECT bytesize, receive FROM
            // UnityMbxDb1:vw_mailbox WHERE MailboxObjectID=?".
            string query = string.Format("SELECT bytesize, receive FROM {0}:vw_mailbox WHERE MailboxObjectID=?",pMailstoreName);
            DataTable dataTable;
            var result = _connectionServer.DatabaseFunctions.FillDataTableBlocking(query, out dataTable, true, pCxnMailboxId);
            if(!result.Successful || dataTable.Rows.Count != 1)
            {
                LastError = "(error) in IsMailboxOverReceiveQuota fetching mailbox data:" + result.ToString();
                Logger.Log(LastError, true, true, false, false, false, false, false);
                return false;
            }

            //Fetch current size, in bytes, of all messages in this profile
            long bytesSize;
            // Unparsable values return false with LastError set, so a caller sees "not over
            // quota".
            if(!long.TryParse(dataTable.Rows[0]["bytesize"].ToString(), out bytesSize))
            {
                LastError = "(error) parsing the bytesize limit in IsMailboxOverReceiveQuota:" + dataTable.Rows[0]["bytesize"].ToString();
                Logger.Log(LastError, true, true, false, false, false, false, false);
                return false;
            }
            //Fetch maximum size of messages allowed in this mailbox
            long receiveSizeLimit;
            if (!long.TryParse(dataTable.Rows[0]["Receive"].ToString(), out receiveSizeLimit))
            {
                LastError = "(error) parsing the receive limit in IsMailboxOverReceiveQuota:" + dataTable.Rows[0]["Receive"].ToString();
                Logger.Log(LastError, true, true, false, false, false, false, false);
                return false;
            }
            
            // A negative limit means unlimited. The cap of 2,147,483,000 bytes sits 647 below
            // int.MaxValue (2,147,483,647).
            if (receiveSizeLimit < 0)
            {
                //In this case we've got unlimited size - max out at int size on Unity.
                if (bytesSize < 2147483000L)
                    return false;

                Logger.Log(
                    string.Format("Mailbox receive limit for mailbox Id:{0} indicates mailbox is full.  Current size in bytes={1}, recieve limit set to unlimited (2,147,483,000 bytes max)",
                    pCxnMailboxId, bytesSize),true,true,false,false,false,false,false);
                return true;
            }

            // Reaching the limit exactly counts as full. Example: bytesize 5000 with receive 5000
            // returns true; 4999 returns false.
            if (bytesSize < receiveSizeLimit)
                return false;

            Logger.Log(
                string.Format("Mailbox receive limit for mailbox Id:{0} indicates mailbox is full.  Current size in bytes={1}, recieve limit in bytes={2}",
                pCxnMailboxId, bytesSize,receiveSizeLimit),true,true,false,false,false,false,false);
            return true;
        }
        #endregion
        #region Construct SMTP header

        /// <summary>
        /// Get 3 letter abbreviation for month name from date - upfront C# doesn't have a built in for this.
        /// </summary>
        /// <param name="pDate">Date to convert</param>
        /// <returns></returns>
        private string GetMonthNameForDate(DateTime pDate)
        {
            string retval;
            // Month is always 1 to 12 for a DateTime, so the default branch is not reached for
            // valid input.
            switch (pDate.Month)
            {
                case 1: retval = "Jan"; break;
                case 2: retval = "Feb"; break;
                case 3: retval = "Mar"; break;
                case 4: retval = "Apr"; break;
                case 5: retval = "May"; break;
                case 6: retval = "Jun"; break;
                case 7: retval = "Jul"; break;
                case 8: retval = "Aug"; break;
                case 9: retval = "Sep"; break;
                case 10: retval = "Oct"; break;
                case 11: retval = "Nov"; break;
                case 12: retval = "Dec"; break;
                default:
                    {
                        if (Debugger.IsAttached)
                            Debugger.Break();
                        retval = "ERROR";
                        break;
                    }
            }

            return retval;
        }

        /// <summary>
        /// SMTP date introduces extra complications when sentition in a region that has standard time offsets
        /// </summary>
        /// <param name="pDate">Date to convert</param>
        /// <returns></returns>
        private string ConstructRegionIndependantMessageDate(DateTime pDate)
        {
            string MonthName = GetMonthNameForDate(pDate);
            // The month name is substituted after formatting so the current culture's month names
            // never appear; "$$$$" holds no format specifiers and passes through unchanged. The
            // value is used as given, with no time zone conversion. Example: the 5th of March at
            // 14:03:09 becomes "05 Mar yyyy 14:03:09.0000  UT".
            return (pDate.ToString("dd $$$$ yyyy HH:mm:ss.0000", System.Globalization.CultureInfo.InvariantCulture) + "  UT").Replace("$$$$", MonthName);
        }

        /// <summary>
        /// Send the Chilkat MAIL class message to the server
        /// </summary>
        /// <param name="pEmail">The message to send</param>
        /// <returns></returns>
        private bool SendMailToConnectionServer(Email pEmail)
        {
            Logger.LogMethodEntry("SendMailToConnectionServer", this);
            // The counter is incremented before the check, so the connection is reset on the 9th
            // send after each reset, then the 18th, and so on.
            _messageSetCount++;
            //Occassionally flush out the SMTP connectino to the server
            if (_messageSetCount > 8)
            {
                ForceResetOfSmtpConnection();
                _messageSetCount = 0;
            }

            //Server may have timed out in the interim
            if(!_mailMan.VerifySmtpConnection())
            {
                Logger.Log("(information) SMTP connection to Unity not active, attempting to reestablish");
                if(!InitMessageConnection())
                {
                    LastError = "(error) could not reestablish SMTP connection to Unity, exiting message restore.";
                    return false;
                }
            }
            _mailMan.ClearSmtpSessionLog();
            // Set before every send so a reconnect cannot leave the library default in place for
            // large messages.
            _mailMan.ConnectTimeout = 90;//Unity does not respond in timely fashion when files are very large - let it have time to respond. - Set separately due to delay in implementing this in the MailMan class
            bool success = _mailMan.SendEmail(pEmail);
            if (success)
            {
                Logger.Log("    Message sent");
                return true;
            }

            //ErrorLogging
            LastError = "(error) sending message to Connection:" + _mailMan.LastErrorText;
            Logger.Log(LastError);
            return false;
        }
        #endregion

        #region Restore Voice Messages
        //Restore Message
        /// <summary>
        /// Restore messages to mailbox in Unity
        /// </summary>
        /// <param name="pCxnUserObjectId">Object Id of user to restore message to on target server</param>
        /// <param name="pSenderSmtpAddress">SMTP return address of sender of voice message (may be null)</param>
        /// <param name="pSubject">Message subject</param>
        /// <param name="pIsUrgent">True if message to be restored is flagged urgent</param>
        /// <param name="pIsRead">True if message to be restored is flagged read</param>
        /// <param name="pIsPrivate">True if message to be restored is flagged private</param>
        /// <param name="pIsSecure">True if message to be restored is flagged secure</param>
        /// <param name="pCallerAni">Caller ANI of message origination</param>
        /// <param name="pArrivalTime">Date and time to set message arriving date to</param>
        /// <param name="pWavFiles">One or more wav filenames to restore into a single message in chronological order</param>
        /// <returns></returns>
        public bool RestoreMessage(string pCxnUserObjectId,string pSenderSmtpAddress, string pSubject,
            bool pIsUrgent,bool pIsRead,bool pIsPrivate, bool pIsSecure, 
            string pCallerAni, DateTime pArrivalTime, params string[] pWavFiles)
        {
            Logger.LogMethodEntry("RestoreMessage", this);
            if (!IsInitalized)
            {
                LastError = "(error) call to RestoreMessage on VoiceMessages.cs without the mail components initalized properly";
                return false;
            }
            // Both checks run before any database or file work, so a bad call leaves no temporary
            // file behind.
            if (!pWavFiles.Any())
            {
                LastError = "(error) RestoreMessage called with no wav files referenced on VoiceMessages.cs";
                return false;
            }
            if(string.IsNullOrEmpty(pSubject))
            {
                LastError = "(error) empty subject line passed to RestoreMessage on VoiceMessages.cs";
                return false;
            }

            //Fetch the smtp address of the recipient
            DataTable dt;
            // Exactly one subscriber row is required; the recipient's address and display name
            // come from it.
            var result = _connectionServer.DatabaseFunctions.FillDataTableBlocking("SELECT SmtpAddress, Alias, DisplayName FROM vw_Subscriber WHERE ObjectId=?",out dt,true,pCxnUserObjectId);
            if(!result.Successful || dt.Rows.Count != 1)
            {
                LastError = "(error) fetching user in RestoreMessage on VoiceMessages.cs:" + result.ToString();
                return false;
            }

            //Concatenate all files indicated, in numerical order, with beeps in between for native restore format
            string singleOutputFile;
            // The output path is queued for deletion even when concatenation fails, so cleanup
            // below still finds it.
            if(!ConcatenateWavFilesWithBeeps(out singleOutputFile,pWavFiles))
            {
                LastError = "(error) appending WAV files together in RestoreMessage on VoiceMessages.cs:" + LastError;
                //Allow the next request to con concatenate files by removing the first allocated temporary file for concatenation
                RemoveOldestTemporaryFilesInQueue();
                return false;
            }

            //Send single concatenated message buffer
            Logger.Log(
                $"    Restoring Unity message subject={pSubject}, sender={pSenderSmtpAddress}, recipient={dt.Rows[0]["SMTPaddress"]}, Date={pArrivalTime}");
            // The address and display name come from the database row, not from the caller.
            if(!ConstructEmlFileAndSend(singleOutputFile, dt.Rows[0]["SmtpAddress"].ToString(), dt.Rows[0]["DisplayName"].ToString(), pSenderSmtpAddress, pSubject, pIsUrgent, pIsRead, pIsPrivate, pIsSecure, pCallerAni, pArrivalTime))
            {
                LastError = "(error) constructing EML file in RestoreMessage on VoiceMessage.cs:" + LastError;
                    //Allow the next request to con concatenate files by removing the first allocated temporary file for concatenation
                RemoveOldestTemporaryFilesInQueue();
                return false;
            }

            //Allow the next request to con concatenate files by removing the first allocated temporary file for concatenation
            RemoveOldestTemporaryFilesInQueue();
            return true;
        }

        /// <summary>
        /// Concatenate a list of WAV files with beeps between restore entries using the Wav Tool utility.  This processes an arbitrary number of parameters passed in as p10 as per the Wav Tool c# example.  Unlimited number of input wav files are supported.
        /// </summary>
        /// <param name="pOutputFilePath"></param>
        /// <param name="pWavFiles"></param>
        /// <returns></returns>
        private bool ConcatenateWavFilesWithBeeps(out string pOutputFilePath,params string[] pWavFiles)
        {
            Logger.LogMethodEntry("ConcatenateWavFilesWithBeeps", this);

            //Construct target output path and file name - note that the target file will become the intermittant state for the conversion until the entire conversion
            //is complete - the caller must delete this file when they are done with it.
            string tempPath = "{0}{1}.wav";
            string appDataFolder = Path.GetTempPath();
            Guid tempFileGuid = Guid.NewGuid();
            // GetTempPath ends with a separator, so the result is "<temp folder>\<guid>.wav". The
            // path is queued before validation, so the caller's cleanup also covers failures.
            pOutputFilePath = string.Format(tempPath, appDataFolder, tempFileGuid.ToString());

            //Remember the file we are working with for deletion at a later time
            _temporaryFilesAllocated.Enqueue(pOutputFilePath);

            //Ensure there are files to append.
            if (!pWavFiles.Any())
            {
                LastError = "(error) ConcatenateWavFilesWithBeeps passed an empty list of file names on VoiceMessages.cs";
                return false;
            }

            //Delete the target file if it currently exists
            if (File.Exists(pOutputFilePath))
            {
                try
                {
                    File.Delete(pOutputFilePath);
                }
                catch (Exception ex)
                {
                    LastError = "(error) deleting file target in ConcatenateWavFilesWithBeeps on VoiceMessages.cs:" + ex;
                    return false;
                }
            }

            //If there is just one file then simply copy it and return
            if (pWavFiles.Count() == 1)
            {
                try
                {
                    File.Copy(pWavFiles[0], pOutputFilePath);
                }
                catch (Exception ex)
                {
                    LastError = "(error) unable to copy file in single file case in ConcatenateWavFilesWithBeeps on VoiceMessages.cs:" + ex;
                    return false;
                }
                return true;
            }

            //Construct the wav tool process parameters to have beeps between each file copy
            StringBuilder commandLine = new StringBuilder();
            // Every file except the last is followed by a beep. Example: files a, b, c give
            // arguments "a" "beep" "b" "beep" "c" "out".
            for (int i = 0; i < pWavFiles.Count() - 1; i++)
            {
                if (!File.Exists(pWavFiles[i]))
                {
                    LastError = "(error) invalid wav file path passed to ConcatenateWavFilesWithBeeps on VoiceMessage.cs:" + pWavFiles[i];
                    return false;
                }
                commandLine.Append("\"" + pWavFiles[i] + "\"");
                commandLine.Append(" ");
                commandLine.Append("\"" + PathToBeepFile + "\"");
                commandLine.Append(" ");
            }
            //Add the last file with no attachment (in the native format apparently no beep tone is added at the end)
            commandLine.Append("\"" + pWavFiles[pWavFiles.Count() - 1] + "\"");
            commandLine.Append(" ");

            //Add output file name and destination folder
            commandLine.Append("\"" + pOutputFilePath + "\"");
            commandLine.Append(" ");

            //Construct a new process object for the wavcat utility
            Process process = new Process();
            // The tool is run from the folder that holds beep.wav, with a hidden window.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = Directory.GetParent(PathToBeepFile) + @"\wavcat",
                Arguments = commandLine.ToString()
            };
            process.StartInfo = startInfo;
            try
            {
                //Start the wav process
                process.Start();
            }
            catch (Exception ex)
            {
                LastError = "(error) executing wav cat command in ConcatenateWavFilesWithBeeps on VoiceMessages.cs:" + ex;
                process.Dispose();
                return false;
            }

            //Wait for the process to exit
            if (!process.WaitForExit(10000))
            {
                LastError = "(error) wav concatenate process took longer than 10 seconds to complete";
                process.Kill();
                process.Dispose();
                return false;
            }
            process.Dispose();
            return true;
        }

        /// <summary>
        /// Construct an email message holding the WAV file contents and send it to the Connection server for restore into the target mailbox.
        /// </summary>
        /// <param name="pPathToWavFile">The WAV file containing the message audio</param>
        /// <param name="pToAddress">Address to send message to</param>
        /// <param name="pToDisplayName">Receiving users display name for email header message</param>
        /// <param name="pFromAddress">Address of receipient</param>
        /// <param name="pSubject">Subject of the message</param>
        /// <param name="pIsUrgent">True if message to be flagged urgent</param>
        /// <param name="pIsRead">True if message to be flagged read</param>
        /// <param name="pIsPrivate">True if message to be flagged private</param>
        /// <param name="pIsSecure">True if message to be flagged secure</param>
        /// <param name="pCallerAni">Caller ANI for calling the target mailbox</param>
        /// <param name="pArrivalTime">Time and date at which message arrived</param>
        /// <returns></returns>
        private bool ConstructEmlFileAndSend(string pPathToWavFile,string pToAddress,string pToDisplayName,string pFromAddress, 
            string pSubject, bool pIsUrgent,bool pIsRead,bool pIsPrivate, bool pIsSecure,string pCallerAni,DateTime pArrivalTime)
        {
            Logger.LogMethodEntry("ConstructEmlFileAndSend", this);
            //Setup MIME encoder
            Chilkat.Mime enc = new Chilkat.Mime();
            // Unlocked on every call because a new Mime object is created for each message.
            if (!enc.UnlockComponent("CHILKAT_UNLOCK_CODE_PLACEHOLDER"))
            {
                LastError = "(error) unlocking the Chilkat MIME library in ConstructEmlFileAndSend on VoiceMessages.cs:" + _mailMan.LastErrorText;
                return false;
            }
            //Construct new email
            Email email = new Email();
            //Open the contents from the wav file.
            if (string.IsNullOrEmpty(pPathToWavFile) || !File.Exists(pPathToWavFile))
            {
                LastError = "(error) Path to wav file not valid in ConstructEmlFileAndSend on VoiceMessage.cs:" + pPathToWavFile;
                return false;
            }

            if (!enc.SetBodyFromFile(pPathToWavFile))
            {
                LastError = "(error) constructing eml file in ConstructEmlFileAndSend on VoiceMessage.cs:" + enc.LastErrorText;
                return false;
            }

            if (string.IsNullOrEmpty(pToAddress))
            {
                LastError = "(error) empty to address passed to ConstructEmlFileAndSend";
                return false;
            }

            if (string.IsNullOrEmpty(pSubject))
            {
                LastError = "(error) empty subject passed to ConstructEmlFileAndSend";
                return false;
            }

            //Strip away mime data, we just want the contents of the message
            enc.Disposition = "";
            enc.Filename = "";

            //Serialize the Mime envelope to string (and free the underlying enc object).
            string mimeText = enc.GetMime();
            enc.Dispose();

            //Load the mime text into our email wrapper
            if (!email.SetFromMimeText(mimeText))
            {
                LastError = "(error) loading email from MIME text in ConstructEmlFileAndSend on VoiceMessages.cs:" + email.LastErrorText;
                return false;
            }

            //Construct sender information
            if(pIsSecure)
                email.AddHeaderField("X-CiscoUnity-Secure", "1");
            else
                email.RemoveHeaderField("X-CiscoUnity-Secure");
            email.AddHeaderField("X-CiscoUnity-Status", pIsRead ? "READ" : "NEW");
            email.AddHeaderField("Importance", pIsUrgent ? "High" : "Normal");
            email.AddHeaderField("Sensitivity", pIsPrivate ? "Private" : "None");
            // Falls back to the server's own outside address when no sender is given.
            email.From = !string.IsNullOrEmpty(pFromAddress) ? pFromAddress : UnityConnectionOutsideMailAddress;

            //Fetch contact info
            email.AddHeaderField("X-CiscoUnity-CallerANI", pCallerAni);
            email.AddHeaderField("X-CiscoUnity-MessageType", "Voice");

            //Construct date - note that Unity ALWAYS uses UT0 for this
            string regionIndependantDate = ConstructRegionIndependantMessageDate(pArrivalTime);
            email.AddHeaderField("Date", regionIndependantDate);

            //Set header of email info
            email.Subject = pSubject;
            email.AddTo(pToDisplayName, pToAddress);

            //Send message to connection server folder
            return SendMailToConnectionServer(email);
        }
        #endregion
    }
}
