/*
 * Imports the users picked on the earlier wizard pages into a Cisco Unity Connection server,
 * together with their voice messages, settings and greetings, and logs each step to the page's log
 * box. A Start click saves the two checkbox choices, starts logging and runs
 * MainRestoreEntryPoint. That method checks that a test WAV can be uploaded, then runs
 * FirstPassUserCreation, which creates "CreateNew" users and sorts their object ids into
 * dtCxnUserData or dtExistingCxnUserData. SecondPassUserModification then walks those two tables,
 * matching each row by alias to the parsed XML users in GlobalItems.oUserData. Everything runs on
 * the UI thread: CheckForUserCancel pumps window messages so the Cancel button can set
 * GlobalItems.UserCancelationRequested between steps, and dtWavDetails stores the server-side name
 * of each uploaded WAV.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Cisco.Unity.Connection;
using Cisco.Utility;

namespace DordaRa
{
    /// <summary>
    /// Final wizard page. The first pass fills the two user tables and the second pass reads them,
    /// so both passes must run in that order within the same Start click.
    /// </summary>
    public class Page6_SubscriberDoImport : DordaRa.FrmWizardPageBase
    {
        /// <summary>
        /// Holds whichever RecordedStreams instance was created last. MainRestoreEntryPoint sets it
        /// and each RestoreWavToConnection replaces it, so the Cancel handler stops the most recent
        /// instance.
        /// </summary>
        RecordedStreams _recordedStreams;
        /// <summary>
        /// Set when MainRestoreEntryPoint begins and read only by the non-early branch of
        /// ExitImportProcess to log the total run time.
        /// </summary>
        DateTime _startImportTime;

        /// <summary>
        /// Maps a local WAV file name (column WavFileName) to the remote file spec it was uploaded
        /// as (CxnWavFileName). RestoreGreetingStreams uses it to find a name that was already
        /// uploaded.
        /// </summary>
        private System.Data.DataTable dtWavDetails = new System.Data.DataTable();
        /// <summary>
        /// Rows for users who get the full second-pass update: new users created in the first pass,
        /// plus "OverwriteExisting" users when the message-only box is cleared. The Load handler
        /// replaces this instance.
        /// </summary>
        private System.Data.DataTable dtCxnUserData = new System.Data.DataTable();
        /// <summary>
        /// Rows for "OverwriteExisting" users when the message-only box is checked; the second pass
        /// restores only their voice messages.
        /// </summary>
        private System.Data.DataTable dtExistingCxnUserData = new System.Data.DataTable();

        /// <summary>
        /// Replaced with a new VoiceMessages object at the start of every RestoreMessages call, so
        /// it always refers to the user currently being restored.
        /// </summary>
        internal static VoiceMessages oVoiceMessage;

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Button buttonStartImport;
        internal System.Windows.Forms.Button buttonCancelImport;
        private System.Windows.Forms.GroupBox groupBoxProgressDetails;
        private System.Windows.Forms.RichTextBox txtLogOutput;
        private System.Windows.Forms.Label labelPageDescription;
        private System.Windows.Forms.Label labelCurrentObject;
        private System.Windows.Forms.Label labelRunningTask;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkImportOnlyMessage;
        private System.Windows.Forms.CheckBox checkImportMessage;

        public delegate void UpdateObjectRestoreStatusDelegate(string pObjectName, int pCurrentObjectCount, int pTotalObjectCount);

        // We need to get some informnation from the first page & second page
        // like Cisco Unity Connection version, the location from where we will do the restore...

        #region "Default Instance"
        private static Page6_SubscriberDoImport _defaultInstance;
        /// <summary>
        /// Lazily created shared page instance, in the same pattern the other wizard pages use
        /// through their own Default properties.
        /// </summary>
        public static Page6_SubscriberDoImport Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page6_SubscriberDoImport();
                    // Clearing the cached instance on close lets the next read of Default build a
                    // new form instead of returning a disposed one.
                    _defaultInstance.FormClosed += defaultInstance_FormClosed;
                }

                return _defaultInstance;
            }
        }

        /// <summary>
        /// Runs only for instances created by the Default getter, since only the getter attaches
        /// it.
        /// </summary>
        private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }
        #endregion

        #region "Form Routines"

        /// <summary>
        /// Whichever instance is constructed first also becomes the Default instance, so a page
        /// built with new is the same object other pages reach through Default.
        /// </summary>
        public Page6_SubscriberDoImport()
            : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // An existing default is kept, so a second instance built with new does not replace
            // it.
            if (_defaultInstance == null)
            {
                _defaultInstance = this;
            }

        }

        /// <summary>
        /// Prepares the page each time it loads: links Previous back to the conflict page, replaces
        /// the two user tables and restores the checkbox states.
        /// </summary>
        private void Page6_SubscriberDoImport_Load(object sender, EventArgs e)
        {
            // This is the last page, so Next stays disabled.
            this.buttonNext.Enabled = false;
            formPrev = Page5_ConflictResolutionSubscriber.Default;
            labelTitle.Text = "Import Users to Cisco Unity Connection";
            labelPageDescription.Text = "From this point you can start the final process of migration. Users that are selected for import on the previous pages will be created and/or have messages imported for them.";

            // initialize data table to hold the restored object ids.
            InitialziesDataTable(out dtCxnUserData);
            // Passing the table with out replaces the field's instance with a new table that has
            // the Alias, ObjectID and Extension columns.
            InitialziesDataTable(out dtExistingCxnUserData);

            // The message-only box is set before the message box because setting
            // checkImportMessage can raise CheckedChanged. That handler clears and disables the
            // message-only box when messages are off and enables it when they are on, so it gets
            // the final say.
            checkImportOnlyMessage.Checked = Properties.Settings.Default.CheckRestoreMessageOnly;
            checkImportMessage.Checked = Properties.Settings.Default.CheckRestoreMessage;
        }

        /// <summary>
        /// start importing all selected users
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStartImport_Click(object sender, System.EventArgs e)
        {
            //update UI state
            buttonStartImport.Enabled = false;
            // Cancel is disabled with the other controls and then enabled again at the end of this
            // block, which leaves it as the only button that works during the run.
            buttonCancelImport.Enabled = false;
            buttonPrevious.Enabled = false;
            buttonExit.Enabled = false;
            buttonHelp.Enabled = false;
            checkImportOnlyMessage.Enabled = false;
            checkImportMessage.Enabled = false;
            buttonCancelImport.Enabled = true;

            // Stores the message-only choice; the result is the same as assigning Checked
            // directly.
            if (this.checkImportOnlyMessage.Checked)
            {
                Properties.Settings.Default.CheckRestoreMessageOnly = true;
            }
            else
            {
                Properties.Settings.Default.CheckRestoreMessageOnly = false;
            }

            Properties.Settings.Default.CheckRestoreMessage = this.checkImportMessage.Checked;
            // Saving here means the Load handler brings back the same choices the next time the
            // page loads.
            Properties.Settings.Default.Save();

            // Adds the cache columns to dtWavDetails. This class does not re-enable the Start
            // button after a run, so this runs once per page instance.
            InitialziesWavDT();
            // Clear the log window.
            txtLogOutput.Text = string.Empty;
            // Logger output is sent to txtLogOutput so each logged line appears on the page while
            // the import runs.
            Cisco.Utility.Logger.AttachRichTextEditControl(txtLogOutput);

            // logging information
            Cisco.Utility.Logger.StartLogging("", frmRemoteLogin.Default.txtServerName.Text);
            // This header is written before any work starts, so every log file begins with the
            // tool version, the target server, the login name and the root folder.
            Cisco.Utility.Logger.Log("================================================================", false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("Running DordaRa version:" + Application.ProductVersion, false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("Remote Cisco Unity Connection version=" + GlobalItems.CurrentConnectionServer.UnityVersionString, false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("Remote Cisco Unity Connection server name=" + GlobalItems.CurrentConnectionServer.DatabaseServerName, false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("Remote Cisco Unity Connection login name=" + GlobalItems.CurrentConnectionServer.DatabaseLoginName, false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("Selected root folder=" + Page1_MainForm.Default.textXMLRootFolder.Text, false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("================================================================", false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("Local time=" + DateTime.Now, false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("================================================================", false, false, true, false, false, false, false);
            Cisco.Utility.Logger.Log("**Search for '(error)' or '(warning)' strings in the log for problems**", false, false, true, false, false, false, false);

            // Runs the whole import on the UI thread. The method returns only when both passes
            // finish, the pre-flight upload fails, an error is caught or the user cancels.
            this.MainRestoreEntryPoint();

            // On the cancel path, CheckForUserCancel has already called ExitImportProcess, which
            // stopped logging and showed the counts, so the summary below is skipped to avoid
            // reporting twice.
            if (GlobalItems.UserCancelationRequested)
            {
                return;
            }

            // The file name must be read before StopLogging so the log can still be opened
            // afterward.
            string logFileName;
            logFileName = Cisco.Utility.Logger.CurrentLogFileName;
            Cisco.Utility.Logger.StopLogging();

            // Both counts come from the Logger, which counts "(error)" and "(warning)" entries as
            // the header line tells users to search for.
            if (MessageBox.Show(string.Format("Migration Utility encountered {0} error(s) and {1} warning(s).  Press 'yes' to view the log file now", Cisco.Utility.Logger.ErrorCount, Cisco.Utility.Logger.WarningCount), "Migration Complete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                GlobalItems.OpenDocument(logFileName);
            }

            // update the UI state
            buttonHelp.Enabled = true;              
            // Start and Previous stay disabled after a finished run, so a second import cannot
            // reuse this page's tables; only Exit and Help come back.
            buttonExit.Enabled = true;
            buttonCancelImport.Enabled = false;
        }

        /// <summary>
        /// Cancel the import job.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancelImport_Click(object sender, System.EventArgs e)
        {
            // A Cancel answer to the prompt keeps the import running and changes nothing.
            if (MessageBox.Show("Are you sure you want to cancel the current import?  OK to stop import, Cancel to continue.", "Cancel Import?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }

            Cisco.Utility.Logger.Log("*** User Canceled Import Process ***");

            // This only raises a flag. The running import sees it at its next CheckForUserCancel,
            // after DoEvents has let this click handler run.
            GlobalItems.UserCancelationRequested = true;
            buttonCancelImport.Enabled = false;

            // If the user canceled but is also uploading wav, we need to stop the upload procedure too
            if (_recordedStreams != null)
            {
                // _recordedStreams is the instance created last, which is either the pre-flight
                // uploader or the last greeting uploader.
                _recordedStreams.TerminateProcessingStreamsQueue();
            }
        }

        private void checkImportMessage_CheckedChanged(object sender, EventArgs e)
        {
            // Message-only mode only makes sense when messages are restored, so clearing the
            // message box also clears and disables it. Example: with both boxes checked, clearing
            // "Restore messages" leaves both cleared.
            if (this.checkImportMessage.Checked)
            {
                this.checkImportOnlyMessage.Enabled = true;
            }
            else
            {
                this.checkImportOnlyMessage.Enabled = false;
                this.checkImportOnlyMessage.Checked = false;
            }
        }

        #endregion

        #region "Conversation APIs"

        #region "Restore Entry Point"

        /// <summary>
        /// This function initialize the restore into target connection
        /// </summary>
        private void MainRestoreEntryPoint()
        {
            // The log says this is a connectivity check; the actual test is the CanUploadWavFile
            // call below.
            Cisco.Utility.Logger.Log("    Checking for stream file connectivity for WAV file restores with target Cisco Unity Connection.");
            _startImportTime = DateTime.Now;

            try
            {
                // Upload check: if no test WAV can be stored, no users are created at all, which
                // avoids creating users whose greetings and names could not be uploaded later.
                _recordedStreams = new RecordedStreams(GlobalItems.CurrentConnectionServer);

                // pre-flight check - make sure we can store WAVs to the target CUC
                string errorDetails;

                // On failure the details are logged and the method returns normally, so the Start
                // handler still shows the error and warning summary.
                if (!_recordedStreams.CanUploadWavFile(out errorDetails))
                {
                    Cisco.Utility.Logger.Log("Unable to upload test WAV file to target Cisco Unity Connection server. Make sure that you turn off web proxies and ensure that HTTP traffic on port 80 and 443 to the Connection server is not being blocked by a virus scanner or a firewall.  Error=" + errorDetails);
                    return;
                }

                // Must finish before the second pass because it fills dtCxnUserData and
                // dtExistingCxnUserData, which the second pass reads.
                FirstPassUserCreation();

                if (GlobalItems.UserCancelationRequested)
                {
                    return;
                }

                // Skipped when the first pass stopped on a cancel, because ExitImportProcess has
                // already closed the log by then.
                SecondPassUserModification();     // Modify USer
            }
            catch (Exception ex)
            {
                // Any exception that escapes both passes lands here and ends the import with a
                // message box; it is not written to the log.
                MessageBox.Show("Error in main restore entry point." + "Errro: " + ex.Message,"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region "First Pass User creation"

        /// <summary>
        /// This function will create new user on target Connection server
        /// </summary>
        private void FirstPassUserCreation()
        {
            // lsNewUserObjectID is declared outside the loop and is reused for every user the loop
            // creates.
            string lsQuery;
            DbFetchResult dbResult;
            string lsNewUserObjectID = default;

            // The same database helper object is used for every stored-procedure call in this
            // pass.
            ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;

            Cisco.Utility.Logger.Log("**** First Pass Creation of Users ****");
            try
            {
                // Count the number of subscriber that needs to be created first with status "CreateNew"
                int total_subscriber_count = (((System.Data.DataTable)Page5_ConflictResolutionSubscriber.Default.dataGridUsersToImport.DataSource).Select("UserState = 'CreateNew'").Length);
                // Numbers the progress label. It increases only for "CreateNew" rows, so with 3
                // such rows among 10 grid rows the label goes from "[1 of 3]" to "[3 of 3]". The
                // total comes from a Select on the grid's DataTable data source.
                int index = 1;

                // create the user first 
                foreach (DataGridViewRow dgv_row in Page5_ConflictResolutionSubscriber.Default.dataGridUsersToImport.Rows)
                {
                    // Rows are read from the grid's cells instead of the DataTable, so the order
                    // follows the grid's current row order.
                    labelRunningTask.Text = "Creating New Subscriber into Connection";
                    //Need to create user on target server and get its object-id.
                    //Search in the dt table and get the user data for restoration.
                    if (dgv_row.Cells["UserState"].Value.ToString().Trim().Equals("CreateNew"))
                    {
                        Cisco.Utility.Logger.Log("Creating New Subscriber; Alias: " + dgv_row.Cells["Alias"].Value.ToString());

                        // check user abort
                        if (CheckForUserCancel())
                        {
                            return;
                        }

                        // update the UI
                        labelCurrentObject.Text = String.Format("[{0} of {1}] Alias: {2}", index++, total_subscriber_count, dgv_row.Cells["Alias"].Value.ToString());

                        // get the necessary fields needed to create a new user
                        lsQuery = "select partitionobjectid from vw_SubscriberTemplate where fn_tolower(alias)=?";
                        // The template is looked up by its lowercased, trimmed alias from the
                        // grid. The partition found here is used only to narrow the next query; it
                        // is not the partition the user is created in.
                        string lsUnityPartitionID = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, true, "", dgv_row.Cells["UserTemplate"].Value.ToString().ToLower().Trim());

                        lsQuery = "select objectid from vw_SubscriberTemplate where fn_tolower(alias)=? and PartitionObjectId=?";
                        // An empty template alias or an alias with no match makes these lookups
                        // come back with no value, and the create call below then runs with that
                        // value.
                        string lsCxnTemplateObjectID = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, true, "", dgv_row.Cells["UserTemplate"].Value.ToString().ToLower().Trim(), lsUnityPartitionID);

                        //lets start adding the user. 1--> provide alias
                        cnxDBFunc.StartNewCommand("csp_SubscriberCreate", true);

                        // 2--> add alias, dtmfaccessid, partitionobjectid, templatealias, templateobjectid
                        cnxDBFunc.AddCommandParam("pAlias", OdbcType.VarChar, dgv_row.Cells["Alias"].Value.ToString().Trim());
                        cnxDBFunc.AddCommandParam("pDtmfAccessId", OdbcType.VarChar, dgv_row.Cells["DtmfAccessId"].Value.ToString().Trim());
                        // The new user goes into the default partition chosen on the conflict
                        // page, which is not necessarily the template's partition.
                        cnxDBFunc.AddCommandParam("pPartitionObjectId", OdbcType.Char, Page5_ConflictResolutionSubscriber.Default._defaultPartitionObjectId);
                        cnxDBFunc.AddCommandParam("pTemplateAlias", OdbcType.VarChar, dgv_row.Cells["UserTemplate"].Value.ToString().Trim());
                        // ExecuteProc then runs csp_SubscriberCreate and puts the new user's id
                        // from output parameter pobjectid into lsNewUserObjectID.
                        cnxDBFunc.AddCommandParam("pTemplateObjectId", OdbcType.Char, lsCxnTemplateObjectID);

                        // now create new subscriber
                        dbResult = cnxDBFunc.ExecuteProc(ref lsNewUserObjectID, "pobjectid");

                        // check user abort
                        if (CheckForUserCancel())
                        {
                            return;
                        }

                        //checking whether subscriber has been created or not?
                        if (!dbResult.Successful)
                        {
                            // A failed create is logged and the row is skipped. The user gets no
                            // row in dtCxnUserData, so the second pass never touches it.
                            Logger.Log("(error) while creating user in FirstPassUserCreation in Page6_SubscriberDoImport.cs:" + dbResult.ToString());
                            cnxDBFunc.Dispose();

                            continue;
                        }

                        // check if lsNewUserObjectID not empty or nothing
                        if (String.IsNullOrEmpty(lsNewUserObjectID))
                        {
                            // A successful result with no object id is treated like a failure,
                            // because every later step needs that id.
                            Logger.Log("(error) while getting objectid for newly created user on Cisco Unity Connection in FirstPassUserCreation on Page6_SubscriberDoImport.cs");
                            cnxDBFunc.Dispose();
                            continue;
                        }

                        Logger.Log("    ObjectId: " + lsNewUserObjectID);
                        // Alias, object id and extension are recorded so the second pass can find
                        // this user again by alias in GlobalItems.oUserData.
                        DataRow dr = dtCxnUserData.NewRow();
                        dr["Alias"] = dgv_row.Cells["Alias"].Value.ToString();
                        dr["ObjectId"] = lsNewUserObjectID;
                        dr["Extension"] = dgv_row.Cells["DtmfAccessId"].Value.ToString();

                        dtCxnUserData.Rows.Add(dr);

                        // check user abort
                        if (CheckForUserCancel())
                        {
                            return;
                        }
                        // Moves straight to the next grid row so the "OverwriteExisting" branch
                        // below is not tested for a row that was just created.
                        continue;
                    }
                    else if(dgv_row.Cells["UserState"].Value.ToString().Equals("OverwriteExisting"))
                    {
                        // For users that already exist on the server, RemoteObjectId from the grid
                        // takes the place of a newly created id. The message-only box decides
                        // which table the row goes into, and with it how much the second pass
                        // changes. Rows in any other state are skipped.
                        if (checkImportOnlyMessage.Checked)
                        {
                            DataRow dr = dtExistingCxnUserData.NewRow();
                            labelRunningTask.Text = "Found User with status [Over_Write_Existing]";
                            dr["Alias"] = dgv_row.Cells["Alias"].Value.ToString();
                            dr["Extension"] = dgv_row.Cells["DtmfAccessId"].Value.ToString();                            
                            dr["ObjectId"] = dgv_row.Cells["RemoteObjectId"].Value.ToString();
                            dtExistingCxnUserData.Rows.Add(dr);
                        }
                        else
                        {
                            // With the message-only box cleared, an existing user gets the same
                            // full second-pass update as a new user, including name, PIN, lists
                            // and greetings.
                            DataRow dr = dtCxnUserData.NewRow();
                            dr["Alias"] = dgv_row.Cells["Alias"].Value.ToString();
                            dr["ObjectId"] = dgv_row.Cells["RemoteObjectId"].Value.ToString();
                            dr["Extension"] = dgv_row.Cells["DtmfAccessId"].Value.ToString();

                            dtCxnUserData.Rows.Add(dr);
                            labelRunningTask.Text = "Found User with status [Over_Write_Existing]";
                        }
                    }
                }

                // Reached only when every row was processed without a cancel being seen.
                Logger.Log("**** Completed First Pass Creation of Users ****");

                // check user abort
                if (CheckForUserCancel())
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error FirstPassUserCreation.Errro: " + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region "Second Pass User modification - Message,Pin,MWI,Pager,PDL,etc"

        public void SecondPassUserModification()
        {
            string oAlias;
            try
            {

                #region "New Users --- Subscriber creation from here"
                // Updates users in dtCxnUserData. For each one the order is: messages, general
                // information, attendant extension, MWI, pager, PIN, private lists, then
                // greetings, with a cancel check after most steps.
                if (dtCxnUserData.Rows.Count != 0)
                {
                    labelRunningTask.Text = "Updating Subscriber into Connection";

                    // start user modification --> GENERAL INFORMATION PHONE SYSTEM - Extension
                    // PIN
                    // Private distribution list

                    Logger.Log("**** Second Pass Creation of Users ****");

                    string lsQuery;

                    // Count the number of subscriber that needs to be created first with status "CreateNew"
                    int total_subscriber_count = dtCxnUserData.Rows.Count;
                    // Only rows with an alias, an object id and a matching XML user move the
                    // counter, so skipped rows leave gaps against the total (for example, the last
                    // label can read "[4 of 5]").
                    int index = 1;

                    foreach (DataRow dr in dtCxnUserData.Rows)
                    {
                        // Rows with an empty alias or object id are skipped without a log line.
                        oAlias = dr["Alias"].ToString();
                        string lsObjectId = dr["ObjectId"].ToString();

                        // Craetion done. Lets move into the second pass creation for messages. get the object id of the subscriber.
                        if (string.IsNullOrEmpty(oAlias) || string.IsNullOrEmpty(lsObjectId))
                        {
                            continue;
                        }

                        Cisco.Utility.Logger.Log("Updating Subscriber; Alias: " + oAlias + " ObjectId: " + lsObjectId);

                        // The match uses case-sensitive string Equals on the alias. An alias that
                        // differs only in case from the XML record ends up in the error branch
                        // below.
                        int userIndex = GlobalItems.oUserData.FindIndex(x => x.configuration.alias.Equals(oAlias));
                        UserData oUserData = userIndex < 0 ? null : GlobalItems.oUserData[userIndex];

                        if (oUserData == null)
                        {
                            Logger.Log("(error) not able to found user in the list of xml file's users; Alias: " + dr["Alias"].ToString() + " in UserData template");
                            continue;
                        }

                        // update the UI
                        labelCurrentObject.Text = String.Format("[{0} of {1}] Alias: {2}", index++, total_subscriber_count, oAlias);

                        // Starting restore messages
                        if (checkImportMessage.Checked)
                        {
                            // Messages are restored before any other change to the user, and only
                            // when the message box is checked and the XML record has at least one
                            // main message.
                            if (oUserData.speech.messages.main_message.Count > 0)
                            {
                                Logger.Log("    Starting Restorage of Voice Messages.");
                                RestoreMessages(oUserData, lsObjectId);
                                Logger.Log("    Completed Process for Voice Messages Restorage.");

                                // check user abort
                                if (CheckForUserCancel())
                                {
                                    return;
                                }
                            }
                            else
                            {
                                Logger.Log("    This subscriber has no voice messages.");
                            }
                        }
                        else
                        {
                            Logger.Log("    User has opted to not restore messages on this run.");
                        }          

                        // General Information
                        UpdateGeneralInfo(oUserData, lsObjectId);
                        // check user abort
                        if (CheckForUserCancel())
                        {
                            return;
                        }

                        // Cisco Unity Connection Phone System Extension
                        if (!String.IsNullOrEmpty(oUserData.configuration.attendantextension))
                        {
                            // Runs only when the XML record has an attendant extension, so users
                            // without one keep the server's existing menu and contact settings.
                            UpdateAttendantExtension(oUserData, lsObjectId);
                            // check user abort
                            if (CheckForUserCancel())
                            {
                                return;
                            }
                        }

                        //MWI
                        if (!String.IsNullOrEmpty(oUserData.configuration.mwi))
                        {
                            DataTable dtMWIObjectIDs;

                            lsQuery = "Select objectid, DisplayName from vw_notificationmwi where subscriberobjectid=? AND MwiExtension=?";
                            // Selects the user's MWI devices whose MWI extension equals the XML
                            // extension, so devices on other extensions are not changed.
                            GlobalItems.CurrentConnectionServer.DatabaseFunctions.FillDataTableBlocking(lsQuery, out dtMWIObjectIDs, true, lsObjectId, oUserData.configuration.extension);
                            if (dtMWIObjectIDs.Rows.Count > 0)
                            {
                                foreach (DataRow row in dtMWIObjectIDs.Rows)
                                {
                                    // Every matching device gets the same on or off state from the
                                    // single XML mwi value.
                                    UpdateMWIInfo(oUserData.configuration.mwi, row);
                                }

                            }
                            else
                            {
                                //No MWI for this subscriber... Relax.
                                Logger.Log("    Subscriber doesn't have any MWI; Alias:" + oUserData.configuration.alias);
                            }

                            // check user abort
                            if (CheckForUserCancel())
                            {
                                return;
                            }

                        }

                        //PAGER
                        if (!String.IsNullOrEmpty(oUserData.configuration.paging.pager_number))
                        {
                            lsQuery = "Select objectid from vw_notificationdevicepager where subscriberobjectid=?";
                            // Takes the id of the user's pager device. That id and the XML pager
                            // number go to UpdatePagerInfo even when the lookup comes back empty.
                            string PagerObjectId = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, false, "", lsObjectId);
                            UpdatePagerInfo(oUserData.configuration.paging.pager_number, PagerObjectId);


                            // check user abort
                            if (CheckForUserCancel())
                            {
                                return;
                            }

                        }

                        // The PIN is sent only when the XML password field is not empty.
                        if (!String.IsNullOrEmpty(oUserData.configuration.password))
                        {
                            UpdatePINInfo(oUserData.configuration.password, lsObjectId);
                        }

                        // check user abort
                        if (CheckForUserCancel())
                        {
                            return;
                        }

                        // Private distribution list

                        if (oUserData.configuration.dist_lists.Count != 0)
                        {
                            // dist_lists is a collection of collections: the outer loop goes over
                            // the groups and the inner loop over the lists in each group. Each
                            // list becomes its own private list on the server.
                            for (int z = 0; z < oUserData.configuration.dist_lists.Count; z++)
                            {
                                mailboxConfigurationDist_listCollection dl_coll = oUserData.configuration.dist_lists[z];
                                for (int y = 0; y < dl_coll.Count; y++)
                                {
                                    mailboxConfigurationDist_list dl_list = dl_coll.GetDistListData(y);

                                    string PDLObjectId;
                                    // Members are added only when the list was created and its new
                                    // object id came back; if creation failed, the list's members
                                    // are skipped.
                                    if (CreatePrivateDL(dl_list, lsObjectId, out PDLObjectId))
                                    {
                                        // check user abort
                                        if (CheckForUserCancel())
                                        {
                                            return;
                                        }

                                        UpdatePrivateDistributionList(dl_list, PDLObjectId);
                                    }
                                }
                            }
                        }

                        // Greetings come last. Their WAV uploads replace _recordedStreams, which
                        // the Cancel handler stops.
                        UpdateGreetingStreams(oUserData);

                        // exit the loop if user cancel the process.
                        if (CheckForUserCancel())
                        {
                            return;
                        }
                    }

                    Logger.Log("**** Completed Second Pass Creation of Users ****");
                }
                #endregion

                #region "Existing Users --- Message creation logic from here"
                // Restores messages only for existing users in dtExistingCxnUserData. Nothing else
                // about these users is changed.
                if (dtExistingCxnUserData.Rows.Count != 0)
                {
                    labelRunningTask.Text = "Restoring Voice Messages for Existing Subscribers on Cisco Unity Connection";
                    Logger.Log("*** Starting Voice Messages Restorage for Existing Connection's Subscribers ***");

                    // Count the number of subscriber that needs to be created first with status "CreateNew"
                    int total_subscriber_count = dtExistingCxnUserData.Rows.Count;
                    int index = 1;

                    // Follows the same matching rules as the new-user loop: empty fields skip the
                    // row and the alias match is case-sensitive.
                    foreach (DataRow dr in dtExistingCxnUserData.Rows)
                    {
                        oAlias = dr["Alias"].ToString();
                        string lsObjectId = dr["ObjectId"].ToString();

                        // Craetion done. Lets move into the second pass creation for messages. get the object id of the subscriber.
                        if (string.IsNullOrEmpty(oAlias) || string.IsNullOrEmpty(lsObjectId))
                        {
                            continue;
                        }

                        Cisco.Utility.Logger.Log("Restoring voice messages for Existing Subscriber; Alias: " + oAlias + " ObjectId: " + lsObjectId);

                        int userIndex = GlobalItems.oUserData.FindIndex(x => x.configuration.alias.Equals(oAlias));
                        UserData oUserData = userIndex < 0 ? null : GlobalItems.oUserData[userIndex];

                        // Unlike the new-user loop, a missing XML record is skipped here without
                        // an error line.
                        if (oUserData == null)
                        {
                            continue;
                        }

                        // update the UI
                        labelCurrentObject.Text = String.Format("[{0} of {1}] Alias: {2}", index++, total_subscriber_count, oAlias);

                        // Starting restore messages
                        if (checkImportMessage.Checked)
                        {
                            // This loop runs only when checkImportOnlyMessage was checked in the
                            // first pass, and that box can only be checked while the message box
                            // is checked, so this branch normally runs.
                            if (oUserData.speech.messages.main_message.Count > 0)
                            {
                                Logger.Log("    Starting Restorage of Existing Subscriber Voice Messages.");
                                RestoreMessages(oUserData, lsObjectId);
                                Logger.Log("    Completed Process of Voice Messages Restorage for Existing Subscriber.");

                                // check user abort
                                if (CheckForUserCancel())
                                {
                                    return;
                                }
                            }
                            else
                            {
                                Logger.Log("    This subscriber has no voice messages.");
                            }
                        }
                        else
                        {
                            Logger.Log("    User opted to not restore messages on this run.");
                        }
                    }

                    Logger.Log("*** Completed Voice Messages Restorage for Existing Connection's Subscribers ***");
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The log line is written only after the message box is closed with OK. An
                // exception ends the rest of both loops, including all users not yet processed.
                if (MessageBox.Show("Error in SecondPassUserModification.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error in SecondPassUserModification.Error: " + ex.Message);
                }
            }
        }

        #endregion

        #region "Restore Messages"
        /// <summary>
        /// Rebuilds each main message of the user's XML record as one voice message on the server.
        /// For each message it finds the main WAV and any sibling WAVs under the root folder and
        /// gets the sender's SMTP address, urgent and played flags and date. All files go to one
        /// RestoreMessage call. Any exception that escapes the loop (for example a date
        /// Convert.ToDateTime cannot parse) goes to the caller's catch.
        /// </summary>
        private void RestoreMessages(UserData pUserData, string pUserObjectId)
        {

            string mailboxObjectId;
            string mimeSMTPAddr;
            string senderAlias;
            string strSenderMimeSMTPAddr;
            
            bool bUrgent;
            bool bPlayed;


            // Run on XML file
            // Craete the voice message and harmonize
            try
            {
                // A new VoiceMessages object is built for every user; if it cannot be built, this
                // user's messages are skipped and the caller goes on with the user's other
                // settings.
                oVoiceMessage = new VoiceMessages(GlobalItems.CurrentConnectionServer);
               
            }
            catch (Exception umex)
            {
                Cisco.Utility.Logger.Log("Failed to attach to target Connection via SMTP:" + umex);
                return;
            }

            // Gets the mailbox id and SMTP address that the quota check below needs.
            if (!oVoiceMessage.GetMailboxInfoForUser(pUserObjectId, out mailboxObjectId, out mimeSMTPAddr))
            {
                Cisco.Utility.Logger.Log("Unable to found user's mailbox detials");
                return;
            }
           
            // check mailbox quota
            if (oVoiceMessage.IsMailboxOverReceiveQuota(mimeSMTPAddr, mailboxObjectId))
            {
                // A mailbox over its receive quota gets no messages at all; the check runs once
                // per user, not once per message.
                Cisco.Utility.Logger.Log("User's mailbox is over quota, cannot add new message");
                return;
            }
           
            // gets user messages
            int mMessaggeCount = pUserData.speech.messages.main_message.Count;
            // Holds the sender address from the last lookup. Each path below either sets it again
            // or skips the message before the address is used.
            strSenderMimeSMTPAddr = string.Empty;

            // count is a copy of i so the log line can show a 1-based number: i = 0 logs
            // "Restoring message:1 of N".
            for (int i = 0; i < mMessaggeCount; i++)
            {
                int count = i;
                Cisco.Utility.Logger.Log(String.Format("Restoring message:{0} of {1} ", ++count, mMessaggeCount));
                mailboxSpeechMessagesMain_message oMainMsg = pUserData.speech.messages.main_message.GetMainMessageDetials(i);

                // A missing entry stops all remaining messages for this user, not just this one.
                if (oMainMsg == null)
                {
                    return;
                }

                bUrgent = false;
                bPlayed = false;
                int senderIndex = -1;

                string senderName = string.Empty;
                string mainMessageMimeSmtpaddr = string.Empty;
                string mainMessageOriginatorAlias = string.Empty;
                DateTime messageDateTime = DateTime.UtcNow;

                // This name is used as a Directory.GetFiles pattern, so any wildcard characters in
                // it match several files.
                string strWavName = oMainMsg.message.message_filename;

                // Path.GetExtension includes the dot and the comparison is case-sensitive, so
                // "m100.wav" passes but "m100.WAV" is skipped without a log line.
                if (System.IO.Path.GetExtension(strWavName).Equals(".wav"))
                {
                    // Files are added in the order they are found: the main file first, then the
                    // siblings that match.
                    List<string> messageList = new List<string>();

                    //fetch the message file name for main message
                    string[] itemFiles = Directory.GetFiles(Page1_MainForm.Default.textXMLRootFolder.Text.Trim(), strWavName, SearchOption.AllDirectories);
                    // The whole tree under the root folder is searched and exactly one hit is
                    // required. With no file, or with the same name in two subfolders, the message
                    // is logged and skipped.
                    if (itemFiles.Length==1)
                    {
                        messageList.Add(itemFiles[0].Trim());
                    }
                    else
                    {
                        Logger.Log("(error) Unable to found a single message wav file:" + strWavName);
                        continue;
                    }
                    
                    // Sibilings of main messages
                    if (oMainMsg.siblings != null && oMainMsg.siblings.Count>0)
                    {
                        // Sibling WAVs are added to the same voice message after the main WAV.
                        int siblingsCnt = oMainMsg.siblings.Count;
                        mailboxSpeechMessagesMain_messageSiblingsSibling oSblingsMsg = null;

                        // Sibling prefix filter: for main file "M100.wav" this gives "m100".
                        // ToLower runs first, so an upper-case ".WAV" would remain, but only
                        // lowercase ".wav" main files reach this point.
                        string strFilter = strWavName.ToLower().Replace(".wav","");

                        for (int j = 0; j < siblingsCnt; j++)
                        {
                            // A missing sibling entry only skips that sibling; the rest of the
                            // message still goes ahead.
                            oSblingsMsg = oMainMsg.siblings.GetSibilingDetails(j);
                            if (oSblingsMsg == null)
                            {
                                Cisco.Utility.Logger.Log("(error) unable to find sibiling message data for user on RestoreMessages in Page6_SubscriberDoImport.cs.");
                                continue;
                            }

                            //fetch message filename from sibling messages
                            string _wavName = oSblingsMsg.message.message_filename;

                            //fetch the message file name for sibling message
                            string[] itemFiles2 = Directory.GetFiles(Page1_MainForm.Default.textXMLRootFolder.Text.Trim(), _wavName, SearchOption.AllDirectories);
                            // The sibling file is used only when exactly one file matches and its
                            // lowercased name starts with the main name's prefix. Example: with
                            // prefix "m100", "m100_2.wav" is added and "x7.wav" is left out
                            // without a log line.
                            if (itemFiles2.Length == 1)
                            {
                                if (Path.GetFileName(itemFiles2[0]).ToLower().StartsWith(strFilter))
                                {
                                    messageList.Add(itemFiles2[0]);
                                }
                                                               
                            }
                            else
                            {
                                // This continue skips just this sibling, not the whole message.
                                Logger.Log("(error) Unable to found single message wav file:" + _wavName);
                                continue;
                            }   
                        }

                        // get most recent data of the main/sibling messages
                        // The last sibling in the collection is taken as the most recent part of
                        // the message.
                        mailboxSpeechMessagesMain_messageSiblingsSibling oMostRecentMsg = oMainMsg.siblings.GetSibilingDetails(siblingsCnt - 1);
                        // After the loop, oSblingsMsg holds the entry for the last index
                        // (siblingsCnt - 1), the same entry as oMostRecentMsg. If it is null, the
                        // whole message is skipped.
                        if (oSblingsMsg == null)
                        {
                            Logger.Log("(error) unable to find sibiling message data for user on RestoreMessages in Page6_SubscriberDoImport.cs.");
                            continue;
                        }

                        // The XML sender is a mailbox id. It is matched against the id of each
                        // parsed user to find that user's alias.
                        senderName = oMostRecentMsg.message.sender.ToString();
                        senderIndex = GlobalItems.oUserData.FindIndex(x => x.id.Equals(senderName));
                        if (senderIndex >= 0)
                        {
                            senderAlias = GlobalItems.oUserData[senderIndex].configuration.alias;
                            if (!string.IsNullOrEmpty(senderAlias))
                            {
                                string lsQuery = "Select smtpaddress from vw_smtpaddress where alias=?";
                                strSenderMimeSMTPAddr = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, true, "", senderAlias);
                            }
                            else
                            {
                                Cisco.Utility.Logger.Log("(error) unable to find alias for the xml record with mailbox id: " + senderName);
                                continue;
                            }
                        }
                        else
                        {
                            strSenderMimeSMTPAddr = string.Empty;
                        }

                        mainMessageMimeSmtpaddr = string.IsNullOrEmpty(strSenderMimeSMTPAddr) ? string.Empty : strSenderMimeSMTPAddr;
                        // Any value other than exactly "No" counts as true, so "Yes", "no" or an
                        // empty string all give true.
                        bUrgent = (oMostRecentMsg.message.is_urgent.ToString().Equals("No") ? false : true);
                        bPlayed = (oMostRecentMsg.message.is_played.ToString().Equals("No") ? false : true);
                        
                        // Uses the same last-sibling entry as oMostRecentMsg. An empty date gives
                        // the current UTC time.
                        if (!string.IsNullOrEmpty(oSblingsMsg.message.date_time.ToString()))
                        {
                            messageDateTime = Convert.ToDateTime(oMostRecentMsg.message.date_time.ToString());
                        }
                        else
                        {
                            messageDateTime = DateTime.UtcNow;
                        }
                    }

                    // Sender mapping: a known mailbox id with an alias gives that alias's SMTP
                    // address from vw_smtpaddress. An unknown id gives an empty address, and the
                    // message is still restored. A known id with an empty alias skips the message.
                    senderName = oMainMsg.message.sender.ToString();
                    senderIndex = GlobalItems.oUserData.FindIndex(x => x.id.Equals(senderName));
                    if (senderIndex >= 0)
                    {
                        senderAlias = GlobalItems.oUserData[senderIndex].configuration.alias;
                        if (!string.IsNullOrEmpty(senderAlias))
                        {
                            string lsQuery = "Select smtpaddress from vw_smtpaddress where alias=?";
                            strSenderMimeSMTPAddr = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, true, "", senderAlias);
                        }
                        else
                        {
                            Cisco.Utility.Logger.Log("(error) unable to find alias for the xml record with mailbox id: " + senderName);
                            continue;
                        }
                    }
                    else
                    {
                        strSenderMimeSMTPAddr = string.Empty;
                    }

                    mainMessageMimeSmtpaddr = string.IsNullOrEmpty(strSenderMimeSMTPAddr) ? string.Empty : strSenderMimeSMTPAddr;
                    // Same rule as above: only the exact string "No" gives false.
                    bUrgent = (oMainMsg.message.is_urgent.ToString().Equals("No") ? false : true);
                    bPlayed = (oMainMsg.message.is_played.ToString().Equals("No") ? false : true);
                    if (!string.IsNullOrEmpty(oMainMsg.message.date_time.ToString()))
                    {
                        // Convert.ToDateTime uses the current culture, so the XML date must be in
                        // a format that culture can read; a bad value throws out of this method.
                        messageDateTime = Convert.ToDateTime(oMainMsg.message.date_time.ToString());
                    }
                    else
                    {
                        messageDateTime = DateTime.UtcNow;
                    }
                    
                    // Always true once the main file was found, since messageList gets the main
                    // path before any sibling is added.
                    if (messageList.Count !=0)
                    {
                        string[] arrStrMessages = messageList.ToArray();
                        // All WAV paths are sent in one call, main file first, so the server gets
                        // one message made of all of them.
                        oVoiceMessage.RestoreMessage(pUserObjectId, mainMessageMimeSmtpaddr, "DordaRa", bUrgent, bPlayed, false, false, "", messageDateTime, arrStrMessages);
                    }  
                }
            }
        }

        #endregion

        #region "General Information"

        /// <summary>
        /// Points the user's key 0 menu entry at a transfer to the XML attendant extension. Three
        /// steps run in order: change the key 0 entry of the user's call handler, find that entry's
        /// object id, then change the alternate contact number linked to it. If the first step
        /// fails, nothing else is changed.
        /// </summary>
        private void UpdateAttendantExtension(UserData pUserData, string pObjectId)
        {
            ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;

            string lsQuery = "select CallHandlerObjectId from vw_subscriber where objectid = ?";
            // The call handler id is read fresh from the server because the subscriber row only
            // stores it by object id.
            string lsCallHandlerObjectId = cnxDBFunc.GetSingleValueFromQuery(lsQuery, false, "", pObjectId);

            //update the first row first.
            cnxDBFunc.StartNewCommand("csp_MenuEntryModify", true);
            // Action 7 is applied to touchtone key 0 of this handler.
            cnxDBFunc.AddCommandParam("pAction", OdbcType.SmallInt, "7");
            cnxDBFunc.AddCommandParam("pCallHandlerObjectId", OdbcType.Char, lsCallHandlerObjectId);
            cnxDBFunc.AddCommandParam("pTouchtoneKey", OdbcType.Char, "0");
            DbFetchResult dbResult = cnxDBFunc.ExecuteProc();

            if (dbResult.Successful)
            {
                Cisco.Utility.Logger.Log("    Successfully updated subscriber attendant extension menu key information.");
            }
            else
            {
                Cisco.Utility.Logger.Log("(error) while upadting attendant extension menu key of a subscriber Page6_SubscriberDoImport.cs.Error: " + dbResult.ErrorDetails);
                return;
            }

            lsQuery = "select vw_menuentry.ObjectId from vw_menuentry,vw_subscriber where vw_menuentry.CallHandlerObjectId = vw_subscriber.CallHandlerObjectId AND vw_menuentry.TouchtoneKey = '0' AND vw_subscriber.objectid = ?";
            // The menu entry is found by joining on the subscriber's call handler, so it is the
            // key 0 entry of this user's own handler.
            string lsMenuEntryObjectId = cnxDBFunc.GetSingleValueFromQuery(lsQuery, false, "", pObjectId);
            if (string.IsNullOrEmpty(lsMenuEntryObjectId))
            {
                Cisco.Utility.Logger.Log("(error) fetching 0 menu entry item in UpdateAttendantExtension function");
                return;
            }

            // Alternate contact number object id.
            lsQuery = "select objectid from vw_alternatecontactnumber_subscriber where menuentryobjectid = ?";
            // This value is not checked; the modify call below runs with whatever this lookup
            // returns.
            string lsAlternetateObjectId = cnxDBFunc.GetSingleValueFromQuery(lsQuery, false, "", lsMenuEntryObjectId);

            // Now Update AlternateContactNumber Transfer Number to that Personal Cell phone


            cnxDBFunc.StartNewCommand("csp_AlternateContactNumberModify", true);
            // The alternate contact row gets a fixed display name and the XML attendant extension
            // as its transfer number.
            cnxDBFunc.AddCommandParam("pDisplayName", OdbcType.VarChar, "Attendant Extension");
            cnxDBFunc.AddCommandParam("pTransferNumber", OdbcType.VarChar, pUserData.configuration.attendantextension);
            cnxDBFunc.AddCommandParam("pObjectId", OdbcType.Char, lsAlternetateObjectId);

            // Success or failure is only logged; the second pass goes on either way.
            dbResult = cnxDBFunc.ExecuteProc();

            if (dbResult.Successful)
            {
                Cisco.Utility.Logger.Log("    Successfully updated subscriber attendant extension information.");
            }
            else
            {
                Cisco.Utility.Logger.Log("(error) while upadting attendant extension of a subscriber Page6_SubscriberDoImport.cs.Error: " + dbResult.ErrorDetails);
            }

        }

        /// <summary>
        /// Sends name, department and recorded voice name in one csp_SubscriberModify call.
        /// </summary>
        private void UpdateGeneralInfo(UserData pUserData, string pObjectId)
        {
            try
            {
                string CxnGreetingWavName = string.Empty;

                // Getting the voice name
                if (!string.IsNullOrEmpty(pUserData.speech.name_audio_file.Trim()))
                {
                    // The voice name WAV is uploaded first so its remote file name can be passed
                    // as pVoiceName in the same call. A null name_audio_file throws on Trim and
                    // goes to the catch, so the update call is skipped.
                    Cisco.Utility.Logger.Log("    Checking for subscriber voice name.");
                    this.RestoreGreetingStreams(pUserData.speech.name_audio_file.Trim(), out CxnGreetingWavName);
                }

                ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;
                // Only the object id is always sent. Each other parameter is added only when its
                // XML value is not empty, so empty XML fields are left out of the call.
                cnxDBFunc.StartNewCommand("csp_SubscriberModify", true);

                // Object ID
                cnxDBFunc.AddCommandParam("pObjectId", OdbcType.Char, pObjectId);
                if (!String.IsNullOrEmpty(pUserData.configuration.first_name))
                {
                    cnxDBFunc.AddCommandParam("pFirstName", OdbcType.Char, pUserData.configuration.first_name);
                }
                if (!String.IsNullOrEmpty(pUserData.configuration.last_name))
                {
                    cnxDBFunc.AddCommandParam("pLastName", OdbcType.Char, pUserData.configuration.last_name);
                }
                if (!String.IsNullOrEmpty(pUserData.configuration.department))
                {
                    cnxDBFunc.AddCommandParam("pDepartment", OdbcType.Char, pUserData.configuration.department);
                }
                // The voice name is sent only when the upload gave back a remote name. A failed or
                // missing WAV leaves the parameter out.
                if (!String.IsNullOrEmpty(pUserData.speech.name_audio_file) && !String.IsNullOrEmpty(CxnGreetingWavName))
                {
                    cnxDBFunc.AddCommandParam("pVoiceName", OdbcType.VarChar, CxnGreetingWavName);
                }

                // Updating the general information of all users.
                DbFetchResult dbResult = cnxDBFunc.ExecuteProc();

                // The result is only logged, with no retry or rollback.
                if (dbResult.Successful)
                {
                    Cisco.Utility.Logger.Log("    Successfully updated subscriber general information.");
                }
                else
                {
                    Cisco.Utility.Logger.Log("(error) while upadting general information of a subscriber at UpdateGeneralInfo in Page6_SubscriberDoImport.cs.Error: " + dbResult.ErrorDetails);
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error while updating general information.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while updating general information.Error: " + ex.Message);
                }
            }
        }


        /// <summary>
        /// Sets one MWI device on or off: "No" gives pActive 0 and any other value, such as "Yes",
        /// gives 1. The device id and display name come from the row selected in the second pass.
        /// </summary>
        private void UpdateMWIInfo(string pMWIStatus, DataRow dtMWIObjectIDs)
        {

            try
            {
                ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;
                cnxDBFunc.StartNewCommand("csp_NotificationMwiModify", true);
                cnxDBFunc.AddCommandParam("pobjectid", OdbcType.Char, dtMWIObjectIDs["objectid"].ToString());
                // Only the exact string "No" turns the device off.
                cnxDBFunc.AddCommandParam("pActive", OdbcType.SmallInt, (pMWIStatus.Equals("No") ? "0" : "1"));

                DbFetchResult dbResult = cnxDBFunc.ExecuteProc();

                if (dbResult.Successful)
                {
                    Cisco.Utility.Logger.Log("    Successfully updated MWI status; Display Name: " + dtMWIObjectIDs["DisplayName"].ToString());
                }
                else
                {
                    Cisco.Utility.Logger.Log("(error) while updating MWI status for a subscriber at UpdateMWiInfo in Page6_SubscriberDoImport.cs.Error: " + dbResult.ErrorDetails);
                }
            }
            catch (Exception ex)
            {

                if (MessageBox.Show("Error while updating MWI status.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while updating MWI status.Error: " + ex.Message);
                }
            }




        }

        /// <summary>
        /// Makes the given pager device active and sets its number.
        /// </summary>
        private void UpdatePagerInfo(string pPagerNo, string pPagerObjectId)
        {
            try
            {
                ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;
                // The device id from the second-pass lookup is passed through as it is, with no
                // check.
                cnxDBFunc.StartNewCommand("csp_NotificationDevicePagerModify", true);
                cnxDBFunc.AddCommandParam("pObjectId", OdbcType.Char, pPagerObjectId);
                // "pDisplayName" has been removed since it is undocumented SPROC input.
                cnxDBFunc.AddCommandParam("pActive", OdbcType.SmallInt, "1");
                // The pager number goes in as NVarChar while pActive is fixed at 1, so every
                // restored pager is switched on.
                cnxDBFunc.AddCommandParam("pPhoneNumber", OdbcType.NVarChar, pPagerNo);

                DbFetchResult dbResult = cnxDBFunc.ExecuteProc();

                if (dbResult.Successful)
                {
                    Cisco.Utility.Logger.Log("    Successfully updated pager information .");
                }
                else
                {
                    Cisco.Utility.Logger.Log("(error) while updating pager information of subscriber at UpdatePagerInfo in Page6_SubscriberDoImport.cs.Error: " + dbResult.ErrorDetails);
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error while updating pager information", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while updating pager information.Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes the XML password as credential type 4 for the given user.
        /// </summary>
        private void UpdatePINInfo(string pPIN, string pObjectId)
        {
            try
            {
                ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;
                // The PIN string is bound to an OdbcType.VarBinary parameter.
                cnxDBFunc.StartNewCommand("csp_CredentialModify", true);
                cnxDBFunc.AddCommandParam("pCredentialType", OdbcType.SmallInt, "4");
                cnxDBFunc.AddCommandParam("pUserObjectId", OdbcType.Char, pObjectId);
                cnxDBFunc.AddCommandParam("pCredentials", OdbcType.VarBinary, pPIN);

                DbFetchResult dbResult = cnxDBFunc.ExecuteProc();

                if (dbResult.Successful)
                {
                    Cisco.Utility.Logger.Log("    Successfully updated PIN status information.");
                }
                else
                {
                    Cisco.Utility.Logger.Log("(error) while updating PIN information of subscriber at UpdatePINInfo in Page6_SubscriberDoImport.cs. Error: " + dbResult.ErrorDetails);
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error while updating PIN information.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while updating PIN information.Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates a personal group for one XML list and returns its new object id through
        /// pPDLObjectId. The method returns true only when the procedure reports success; an
        /// exception or a failed call returns false.
        /// </summary>
        private bool CreatePrivateDL(mailboxConfigurationDist_list pDLData, string pUserObjectId, out string pPDLObjectId)
        {
            // Create new Personal distribution list
            pPDLObjectId = string.Empty;

            bool result = false;
            // Display name example: list id "3" gives "Private List3". There is no space or
            // separator before the id.
            Cisco.Utility.Logger.Log("    Creating new private distribution list name: Private List" + pDLData.id);
            try
            {
                ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;
                cnxDBFunc.StartNewCommand("csp_PersonalGroupCreate", true);
                // The list id is sent both inside the display name and as pNumericId.
                cnxDBFunc.AddCommandParam("pDisplayName", OdbcType.Char, "Private List" + pDLData.id);
                cnxDBFunc.AddCommandParam("pUserObjectId", OdbcType.Char, pUserObjectId);
                cnxDBFunc.AddCommandParam("pIsVoiceMailList", OdbcType.SmallInt, "1");
                cnxDBFunc.AddCommandParam("pNumericId", OdbcType.VarChar, pDLData.id);

                // The new group's id comes back in pPDLObjectId from output parameter pObjectId;
                // the caller passes it to UpdatePrivateDistributionList.
                DbFetchResult dbResult = cnxDBFunc.ExecuteProc(ref pPDLObjectId, "pObjectId");

                // A failed result is not logged here, so the caller simply skips the member step
                // for this list.
                if (dbResult.Successful)
                {
                    Cisco.Utility.Logger.Log("        ObjectID: " + pPDLObjectId);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions show a box and, once it is dismissed, are logged; the method returns
                // false either way.
                if (MessageBox.Show("Error while creating private distribution list." + "Error: " + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Cisco.Utility.Logger.Log("Error while creating private distribution list." + "Error: " + ex.Message);
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Each subscriber's private list is updated
        /// </summary>
        private void UpdatePrivateDistributionList(mailboxConfigurationDist_list pUserData, string pPDLObjectID)
        {
            // Member id output from each add call; it is declared outside the loop and reused for
            // every member.
            string lsMemberObjectId = default;
            ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;

            string mailboxId = String.Empty;

            DbFetchResult dbResult;
            string aliasFetchedFromXml = String.Empty;
            string globalUserObjectid = String.Empty;

            // Adds each XML member of one list to the server's personal group. Subscriber members
            // (type 0) go from mailbox id to XML alias to global user object id on the server.
            // Other types are skipped with a warning. A type that Convert.ToInt16 cannot read
            // throws to the catch and ends the remaining members of this list.
            int dl_cnt = pUserData.dl_member.Count;
            int userIndex = -1;
            string lsQuery = string.Empty;

            try
            {
                Cisco.Utility.Logger.Log("        Adding Users to Private List");

                for (int i = 0; i < dl_cnt; i++)
                {
                    mailboxConfigurationDist_listDl_member dl = pUserData.dl_member.GetDistListData(i);

                    //Type = "1" for TYPE_DL that means Distribution list. Type="0" for TYPE_UM_USER --> Subscriber
                    if (System.Convert.ToInt16(dl.type) == 0)
                    {

                        // Custom Query to get user's Object ID.
                        mailboxId = dl.Value.Trim();
                        // Members are matched on the XML user id (mailbox id), not on alias; the
                        // comparison is case-sensitive.
                        userIndex = GlobalItems.oUserData.FindIndex(x => x.id.Equals(mailboxId));
                        if (userIndex >= 0)
                        {
                            // A found user with an empty alias is logged as an error and skipped.
                            aliasFetchedFromXml = GlobalItems.oUserData[userIndex].configuration.alias;
                            if (!string.IsNullOrEmpty(aliasFetchedFromXml))
                            {
                                lsQuery = "Select object_globaluserobjectid from vw_alias where alias=?";
                                // The alias is looked up on the server, so a member the import did
                                // not create can still be added if a user with that alias already
                                // exists there.
                                globalUserObjectid = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, true, "", aliasFetchedFromXml);
                            }  
                            else
                            {
                                Logger.Log("        (error) unable to find alias for the xml record with mailbox id: " + mailboxId);
                                continue;
                            }
                        }
                        else
                        {
                            // A mailbox id missing from the XML users is a warning, not an error,
                            // and skips the member.
                            globalUserObjectid = string.Empty;
                            Logger.Log("        (warning) unable to find subscriber with mailbox ID: " + dl.Value.Trim());
                            continue;
                            
                        }

                        // An alias with no server match is skipped with a warning instead of being
                        // added with an empty id.
                        if (!String.IsNullOrEmpty(globalUserObjectid))
                        {
                            cnxDBFunc.StartNewCommand("csp_PersonalGroupMemberCreate", true);
                            cnxDBFunc.AddCommandParam("pPersonalGroupObjectId", OdbcType.Char, pPDLObjectID);
                            cnxDBFunc.AddCommandParam("pMemberGlobalUserObjectId", OdbcType.Char, globalUserObjectid);
                            dbResult = cnxDBFunc.ExecuteProc(ref lsMemberObjectId, "pobjectid");

                            // An add counts as done only if the procedure succeeded and also gave
                            // back a member id.
                            if (dbResult.Successful && !String.IsNullOrEmpty(lsMemberObjectId))
                            {
                                Logger.Log("            User added; mailbox ID: " + dl.Value.Trim() + ", alias: " + aliasFetchedFromXml);
                            }
                            else
                            {
                                Logger.Log("(error) while adding subscriber  mailbox ID: " + dl.Value.Trim() + " and alias:" + aliasFetchedFromXml + " in private distribution list at UpdatePrivateDistributionList in Page6_SubscriberDoImport.cs.Error: " + dbResult.ErrorDetails);
                            }
                        }
                        else
                        {
                            Logger.Log("        (warning) unable to find subscriber with alias: " + aliasFetchedFromXml + " on Cisco Unity Connection");
                            continue;
                        }
                    }
                    else
                    {
                        // Non-subscriber members, such as nested lists, are not added.
                        Logger.Log("        (warning) this is not a subscriber,hance we are skipping it. Mailbox ID: " + dl.Value.Trim());
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error while updating private distribution list.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("(error) while updating private distribution list. Error: " + ex.Message);                   
                }
            }
        }

        /// <summary>
        /// Uploads and turns on up to four greetings. Each one follows the same steps: upload the
        /// WAV, look up the call handler by alias, then create or update the stream file and turn
        /// the greeting on. An XML field that is empty skips that greeting, and a failed upload
        /// skips it without a lookup.
        /// </summary>
        private void UpdateGreetingStreams(UserData pUserData)
        {
            string BusyGreetingWavName = string.Empty;
            string DayGreetingWavName = string.Empty;
            string HolidayGreetingWavName = string.Empty;
            string OffHoursGreetingWavName = string.Empty;

            try
            {
                Cisco.Utility.Logger.Log("    Updating Greeting Information.");

                // 1--> Checking the busy greeting rule
                if (!String.IsNullOrEmpty(pUserData.speech.greetings.greeting_busy))
                {
                    // greeting_busy maps to the "Busy" greeting type.
                    Cisco.Utility.Logger.Log("    Restoring busy greeting rule");

                    // RestoreGreetingStreams gives back an empty name when the file is missing or
                    // the upload fails; the check below relies on that.
                    RestoreGreetingStreams(pUserData.speech.greetings.greeting_busy, out BusyGreetingWavName);

                    if (!string.IsNullOrEmpty(BusyGreetingWavName))
                    {
                        // 2---> Fetch the call handler data for busy greeting
                        string lsQuery = "Select callhandlerobjectid from vw_subscriberbasic where alias=?";
                        // The call handler is found by alias instead of by object id, so the XML
                        // alias must match the server alias.
                        string lsCallHandlerObjectId = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, false, "", pUserData.configuration.alias);

                        if (!string.IsNullOrEmpty(lsCallHandlerObjectId))
                        {
                            // The success line below is logged after this call returns, even if
                            // RestoreGreetingStreamsFile logged an error.
                            RestoreGreetingStreamsFile(lsCallHandlerObjectId, "Busy", "1033", BusyGreetingWavName);

                            Cisco.Utility.Logger.Log("    Successfully updated busy greeting info.");

                        }
                        else
                        {
                            Cisco.Utility.Logger.Log("(error) unable to get Call Handler objectid for busy greeting on UpdateGreetingStreams in Page6_SubscriberDoImport.cs.");
                        }
                    }

                }

                // 2--> Checking the standard greeting rule
                if (!string.IsNullOrEmpty(pUserData.speech.greetings.greeting_day))
                {
                    // greeting_day maps to the "Standard" greeting type.
                    Cisco.Utility.Logger.Log("    Restoring standard greeting rule");

                    this.RestoreGreetingStreams(pUserData.speech.greetings.greeting_day, out DayGreetingWavName);
                    if (!String.IsNullOrEmpty(DayGreetingWavName))
                    {
                        // 2---> Fetch the call handler data for standard greeting
                        string lsQuery = "Select callhandlerobjectid from vw_subscriberbasic where alias=?";
                        string lsCallHandlerObjectId = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, false, "", pUserData.configuration.alias);
                        if (!String.IsNullOrEmpty(lsCallHandlerObjectId))
                        {
                            // The type string must match the GreetingType value used on the
                            // server, since RestoreGreetingStreamsFile queries and updates with
                            // it.
                            RestoreGreetingStreamsFile(lsCallHandlerObjectId, "Standard", "1033", DayGreetingWavName);
                            Cisco.Utility.Logger.Log("    Successfully updated standard greeting info.");
                        }
                        else
                        {
                            Cisco.Utility.Logger.Log("(error) unable to get Call Handler objectid for standard greeting on UpdateGreetingStreams in Page6_SubscriberDoImport.cs");
                        }
                    }
                }

                // 3--> Checking the holiday greeting rule
                if (!string.IsNullOrEmpty(pUserData.speech.greetings.greeting_holiday))
                {
                    Cisco.Utility.Logger.Log("    Restoring holiday greeting rule");

                    RestoreGreetingStreams(pUserData.speech.greetings.greeting_holiday, out HolidayGreetingWavName);

                    if (!string.IsNullOrEmpty(HolidayGreetingWavName))
                    {
                        // 2---> Fetch the call handler data for holiday greeting
                        string lsQuery = "Select callhandlerobjectid from vw_subscriberbasic where alias=?";
                        string lsCallHandlerObjectId = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, false, "", pUserData.configuration.alias);
                        if (!String.IsNullOrEmpty(lsCallHandlerObjectId))
                        {
                           RestoreGreetingStreamsFile(lsCallHandlerObjectId, "Holiday", "1033", HolidayGreetingWavName);
                           Cisco.Utility.Logger.Log("    Successfully updated holiday greeting info.");
                        }
                        else
                        {
                            Cisco.Utility.Logger.Log("(error) unable to get Call Handler objectid for holiday greeting on UpdateGreetingStreams in Page6_SubscriberDoImport.cs");
                        }
                    }
                }

                // 4--> Checking the Off Hours greeting rule
                if (!string.IsNullOrEmpty(pUserData.speech.greetings.greeting_night))
                {
                    // greeting_night maps to the "Off Hours" type. greeting_holiday above maps to
                    // "Holiday".
                    Cisco.Utility.Logger.Log("    Restoring off hours greeting rule");

                    RestoreGreetingStreams(pUserData.speech.greetings.greeting_night, out OffHoursGreetingWavName);

                    if (!string.IsNullOrEmpty(OffHoursGreetingWavName))
                    {
                        // 2---> Fetch the call handler data for off hours greeting
                        string lsQuery = "Select callhandlerobjectid from vw_subscriberbasic where alias=?";
                        string lsCallHandlerObjectId = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(lsQuery, false, "", pUserData.configuration.alias);
                        if (!String.IsNullOrEmpty(lsCallHandlerObjectId))
                        {
                            // "Off Hours" is passed with its space because it is compared directly
                            // with GreetingType.
                            RestoreGreetingStreamsFile(lsCallHandlerObjectId, "Off Hours", "1033", OffHoursGreetingWavName);
                            Cisco.Utility.Logger.Log("    Successfully updated off hours greeting info.");
                        }
                        else
                        {
                            Cisco.Utility.Logger.Log("(error) unable to get Call Handler objectid for off hours on UpdateGreetingStreams in Page6_SubscriberDoImport.cs");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the greetings that follow; ones already finished stay as they
                // are.
                MessageBox.Show("Error will updating greeting streams.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                Cisco.Utility.Logger.Log("(error) Error will updating greeting streams. Error: " + ex.Message);
            }
        }

        #region "Do Restore Greeting Streams"
        // Check if the greeting already exists, if true use modify otherwise create
        private void RestoreGreetingStreamsFile(string pCHObjectID, string pGreetingType, string pLanguage, string pCxnGreetingWavName)
        {
            // Links an uploaded WAV to one greeting of a call handler and sets that greeting to
            // play it. The stream file row is keyed by handler, language and type. An existing row
            // is modified; otherwise a new one is created. Only when that succeeds is the greeting
            // itself changed.
            ConnectionOdbcDatabaseFunctions cnxDBFunc = GlobalItems.CurrentConnectionServer.DatabaseFunctions;

            // Counting first lets a second run on the same user update the row instead of creating
            // a second one.
            try
            {
                // Call handler object id, greeting type = busy, language code = 1033
                if (cnxDBFunc.GetCount("SELECT COUNT(*) FROM  vw_greetingstreamfile WHERE CallHandlerObjectId=? AND LanguageCode=? AND GreetingType=?", pCHObjectID, pLanguage, pGreetingType) > 0)
                {
                    // If the greeting exists, use Modify
                    cnxDBFunc.StartNewCommand("csp_greetingstreamfilemodify", true);
                }
                else
                {
                    // If the greeting doesn't exists, use create
                    cnxDBFunc.StartNewCommand(" csp_greetingstreamfilecreate", true);
                }

                // Creation process started
                cnxDBFunc.AddCommandParam("pCallHandlerObjectId", OdbcType.Char, pCHObjectID);
                cnxDBFunc.AddCommandParam("pGreetingType", OdbcType.VarChar, pGreetingType);
                // The language is passed as a string and bound as SmallInt; the same value is used
                // in the count query above, so both must agree.
                cnxDBFunc.AddCommandParam("pLanguageCode", OdbcType.SmallInt, pLanguage);
                cnxDBFunc.AddCommandParam("pStreamFile", OdbcType.VarChar, pCxnGreetingWavName);

                DbFetchResult dbResult = cnxDBFunc.ExecuteProc();

                // If the stream file step fails, the greeting's play setting is left unchanged.
                if (!dbResult.Successful)
                {
                    Cisco.Utility.Logger.Log("(error) executing update proc in RestoreGreetingStream on RescordedStreams.cs:" + dbResult.ToString());

                }
                else
                {
                    Cisco.Utility.Logger.Log("        Successfully created greeting stream file entry for greeting type: " + pGreetingType);

                    // 4 ---> Now set the greeting to play the greeting
                    cnxDBFunc.StartNewCommand("csp_GreetingModify", true);
                    // The greeting is enabled only after its stream file entry exists, so it is
                    // never pointed at a recording that is not there.
                    cnxDBFunc.AddCommandParam("pCallHandlerObjectId", OdbcType.Char, pCHObjectID);
                    cnxDBFunc.AddCommandParam("pGreetingType", OdbcType.VarChar, pGreetingType);
                    cnxDBFunc.AddCommandParam("pPlayWhat", OdbcType.SmallInt, "1");     // pPlayWhat = "1" for created greeting, "0" for system prompt
                    cnxDBFunc.AddCommandParam("pExpired", OdbcType.SmallInt, "0");      // pExpired = "0" for enabling  greeting

                    dbResult = cnxDBFunc.ExecuteProc();

                    if (!dbResult.Successful)
                    {
                        Cisco.Utility.Logger.Log("(error) executing update proc in RestoreGreetingStream on RescordedStreams.cs:" + dbResult.ToString());
                    }
                    else
                    {
                        Cisco.Utility.Logger.Log("        Successfully updated greeting playwhat entry for greeting type: " + pGreetingType);
                    }
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error will restoring greeting streams file.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Cisco.Utility.Logger.Log("Error while restoring greeting stream file. Error " + ex.Message);
                }
            }


        }

        /// <summary>
        /// Returns the remote file name for a local greeting WAV, uploading it only when the file
        /// name is not already in dtWavDetails. pGreetingName is both the search pattern and the
        /// cache key. An empty name, a missing file or several matching files return an empty
        /// string.
        /// </summary>
        private void RestoreGreetingStreams(string pGreetingName, out string CxnWavFileName)
        {
            // Set first so every early exit, including the catch, returns an empty name.
            CxnWavFileName = string.Empty;

            try
            {
                Cisco.Utility.Logger.Log("        Looking for wav file named: " + pGreetingName + " in selected folder.");

                // 1---> First time
                if (!String.IsNullOrEmpty(pGreetingName))
                {
                    // check if we restored the wav previously
                    if (dtWavDetails.Rows.Count != 0)
                    {
                        // Quotes are doubled for the DataTable filter syntax: "O'Brien.wav"
                        // becomes "O''Brien.wav". dtWavDetails.CaseSensitive is false, so
                        // "Day.WAV" finds a cached "day.wav".
                        System.Data.DataRow[] row = this.dtWavDetails.Select("WavFileName ='" + pGreetingName.Replace("'", "''") + "'");
                        // Cache miss: the tree under the root folder is searched. If there is not
                        // exactly one match, the name stays empty and, unlike the empty-cache
                        // branch, nothing is logged.
                        if ((row.Length < 1))
                        {
                            // wav has not been restored, Search the wav file in the Message Wav folder
                            string[] itemFiles = Directory.GetFiles(Page1_MainForm.Default.textXMLRootFolder.Text, pGreetingName, SearchOption.AllDirectories);
                            // Only a single match is uploaded; with two copies in different
                            // subfolders, neither is used.
                            if (itemFiles.Length == 1)
                            {
                                // found the wav file, now upload the file into CUC and return the wav file name of CUC to caller method
                                RestoreWavToConnection(itemFiles[0], out CxnWavFileName);
                            }

                        }
                        else if (row.Length == 1)  // we already uploaded the greeting, so just return the cuc wav file name
                        {
                            // Cache hit: the earlier remote name is reused, so a WAV shared by
                            // several greetings or users is uploaded only once.
                            CxnWavFileName = row[0]["CxnWavFileName"].ToString();
                            Logger.Log("        Cisco Unity Connection wav file named: " + CxnWavFileName);
                        }
                    }
                    else
                    {
                        // Not restored previously, restore now
                        string[] itemFiles = Directory.GetFiles(Page1_MainForm.Default.textXMLRootFolder.Text, pGreetingName, SearchOption.AllDirectories);

                        // The first upload of a run lands here, because the cache check above only
                        // runs once dtWavDetails has rows.
                        if (itemFiles.Length == 1)
                        {
                            // wav file is present in searched folder, upload it
                            RestoreWavToConnection(itemFiles[0], out CxnWavFileName);
                        }
                        else
                        {
                            // wav file not found
                            Logger.Log("    (error) Unable to file wav file: " + pGreetingName + " in folder: " + Page1_MainForm.Default.textXMLRootFolder.Text);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error while restoring greeting streams.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while restoring greeting streams.Error: " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Uploads one local WAV to a new remote file spec and records the pair in dtWavDetails. It
        /// returns true and the remote name on success. Callers in this class ignore the bool and
        /// check the out name for empty instead.
        /// </summary>
        private bool RestoreWavToConnection(string pWavFileFullName, out string CxnWavFileName)
        {
            bool result = false;
            CxnWavFileName = string.Empty;

            try
            {
                // Replacing the field means the Cancel handler now stops this uploader, not the
                // one from the pre-flight check.
                _recordedStreams = new RecordedStreams(GlobalItems.CurrentConnectionServer);

                // Where to upload the greeting in the Connection file system?
                // This name should be unique and valid to work; the glitch...
                // We need to generate unique greetings names for those greetings that will be restored.

                string cxnRemoteFilespec = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetRemoteFileName();


                Cisco.Utility.Logger.Log("        Restoring Wav file to target Connection: " + pWavFileFullName);
                Cisco.Utility.Logger.Log("        Wav file on Cisco Unity Connection: " + cxnRemoteFilespec);

                // The cache key is only the file name, without the folder, which is the same form
                // RestoreGreetingStreams uses for its search pattern.
                string lsWavFileName = Path.GetFileName(pWavFileFullName);

                // Server name, login and password, and the HTTP proxy login are all taken from
                // GlobalItems.CurrentConnectionServer.
                if (ConnectionWAVFiles.UploadWavFile(GlobalItems.CurrentConnectionServer.DatabaseServerName, GlobalItems.CurrentConnectionServer.DatabaseLoginName, GlobalItems.CurrentConnectionServer.DatabaseLoginPassword, pWavFileFullName, cxnRemoteFilespec, GlobalItems.CurrentConnectionServer.HttpProxyLoginName, GlobalItems.CurrentConnectionServer.HttpProxyPassword))
                {
                    // file has been uploaded fine
                    result = true;
                    CxnWavFileName = cxnRemoteFilespec;

                    //save the wav file name for future use.
                    DataRow dr = dtWavDetails.NewRow();
                    // Recorded only after a successful upload, so a failed upload is tried again
                    // the next time the same name is asked for.
                    dr["WavFileName"] = lsWavFileName;
                    dr["CxnWavFileName"] = cxnRemoteFilespec;
                    dtWavDetails.Rows.Add(dr);

                }
                else
                {
                    // ConnectionWAVFiles.LastError is read right after the failed call so the
                    // logged reason belongs to this upload.
                    result = false;
                    Cisco.Utility.Logger.Log("(error) at RestoreWavToConnection in Page6_SubscriberDoImport.cs. Error: " + ConnectionWAVFiles.LastError);

                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error in RestoreWavToConnection.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error at RestoreWavToConnection in Page6_DoImport.cs.Error: " + ex.Message);
                    return false;
                }
            }

            return result;
        }
        #endregion
        #endregion

        #endregion

        #region "Helper Functions"

        /// <summary>
        /// Builds a new user table with Alias, ObjectID and Extension columns and returns it
        /// through the out parameter, so the caller's field gets a fresh empty table. Rows are
        /// written with the key "ObjectId"; DataColumnCollection lookup falls back to a
        /// case-insensitive name match, so those keys find the "ObjectID" column.
        /// </summary>
        private void InitialziesDataTable(out System.Data.DataTable odtTemp)
        {
            // Created before the try so the out parameter is set even if adding columns throws.
            odtTemp = new System.Data.DataTable();
            try
            {
                odtTemp.CaseSensitive = false;
                odtTemp.Columns.Add("Alias", typeof(string));
                // Every column is a string, including the extension, so values are stored exactly
                // as they appear in the grid.
                odtTemp.Columns.Add("ObjectID", typeof(string));
                odtTemp.Columns.Add("Extension", typeof(string));
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error while initializing data table.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while initializing data table.Error" + ex.Message);
                }
            }

        }

        /// <summary>
        /// Adds the two cache columns to the existing dtWavDetails field and empties it, instead of
        /// building a new table.
        /// </summary>
        private void InitialziesWavDT()
        {
            try
            {

                // Case-insensitive string comparison makes the Select filter in
                // RestoreGreetingStreams match file names regardless of case.
                dtWavDetails.CaseSensitive = false;
                dtWavDetails.Columns.Add("WavFileName", typeof(string));
                dtWavDetails.Columns.Add("CxnWavFileName", typeof(string));
                // Clears any rows so the cache starts empty for the run.
                dtWavDetails.Rows.Clear();

            }
            catch (Exception ex)
            {
                if (MessageBox.Show("Error will initializing data table.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    Logger.Log("Error while initializing data table.Error" + ex.Message);
                }
            }
        }

        #region "Exit Routines"
        /// <summary>
        /// Check whether user has requested the cancel operation
        /// </summary>
        /// <returns></returns>
        private bool CheckForUserCancel()
        {
            // Called between steps of the import to check for a cancel; a true result tells the
            // caller to return at once.
            bool StopTheImport = false;

            // The import runs on the UI thread, so DoEvents is what lets a Cancel click run its
            // handler and set the flag that is tested next.
            System.Threading.Thread.Sleep(1);
            System.Windows.Forms.Application.DoEvents();

            // Once the flag is set, every later call also returns true, so each caller up the
            // stack returns in turn.
            if (GlobalItems.UserCancelationRequested)
            {
                // Stops logging and shows the summary right here. Exit and Help are then turned
                // back on because the Start handler returns early without doing so.
                StopTheImport = ExitImportProcess(true); // exit because the user clicked cancel
                buttonExit.Enabled = true;
                buttonHelp.Enabled = true;
            }
            return StopTheImport;
        }

        /// <summary>
        /// Writes the final log line, stops logging and offers to open the log. It always returns
        /// true, so a caller can return its result directly.
        /// </summary>
        private bool ExitImportProcess(bool pExitEarly)
        {
            string message;
            string logFileName;

            // The early exit skips the total-time line; only the completed path logs it, measured
            // from _startImportTime.
            if (pExitEarly)
            {
                message = "Import Canceled";
            }
            else
            {
                message = "Import Complete";

                // Example: a start at 10:00:00 and a finish at 10:12:30 log "Total import
                // time=00:12:30".
                TimeSpan totalTime = DateTime.Now - _startImportTime;
                Cisco.Utility.Logger.Log("Total import time=" + totalTime.ToString());
            }

            Logger.Log(message);
            logFileName = Cisco.Utility.Logger.CurrentLogFileName;
            // The file name is read before logging stops so the log can still be opened from the
            // dialog.
            Cisco.Utility.Logger.StopLogging();

            if (MessageBox.Show(string.Format(message + " {0} error(s) and {1} warning(s) encountered.  View log file now?", Cisco.Utility.Logger.ErrorCount, Cisco.Utility.Logger.WarningCount), message, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                GlobalItems.OpenDocument(logFileName);
            }

            // The return value does not depend on the user's answer to the dialog.
            return true;
        }
        #endregion

        #endregion

        #region "Windows Form Designer generated code"

        /// <summary>
        /// Frees the designer's component container before handing off to the base form's Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Cancel starts disabled, and the message-only box starts disabled
        /// until the message box is checked. Because each SetChildIndex(…, 0) call moves that
        /// control to the front, the last control set this way ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonStartImport = new System.Windows.Forms.Button();
            this.buttonCancelImport = new System.Windows.Forms.Button();
            this.groupBoxProgressDetails = new System.Windows.Forms.GroupBox();
            this.labelCurrentObject = new System.Windows.Forms.Label();
            this.labelRunningTask = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLogOutput = new System.Windows.Forms.RichTextBox();
            this.labelPageDescription = new System.Windows.Forms.Label();
            this.checkImportOnlyMessage = new System.Windows.Forms.CheckBox();
            this.checkImportMessage = new System.Windows.Forms.CheckBox();
            this.groupBoxProgressDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartImport
            // 
            this.buttonStartImport.Image = Properties.Resources.ok_24;
            this.buttonStartImport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonStartImport.Location = new System.Drawing.Point(16, 95);
            this.buttonStartImport.Name = "buttonStartImport";
            this.buttonStartImport.Size = new System.Drawing.Size(100, 30);
            this.buttonStartImport.TabIndex = 1;
            this.buttonStartImport.Text = "  &Start Import";
            this.buttonStartImport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStartImport.Click += new System.EventHandler(this.buttonStartImport_Click);
            // 
            // buttonCancelImport
            // 
            this.buttonCancelImport.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancelImport.Enabled = false;
            this.buttonCancelImport.Image = Properties.Resources.x_24;
            this.buttonCancelImport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancelImport.Location = new System.Drawing.Point(122, 95);
            this.buttonCancelImport.Name = "buttonCancelImport";
            this.buttonCancelImport.Size = new System.Drawing.Size(100, 30);
            this.buttonCancelImport.TabIndex = 2;
            this.buttonCancelImport.Text = "&Cancel  ";
            this.buttonCancelImport.Click += new System.EventHandler(this.buttonCancelImport_Click);
            // 
            // groupBoxProgressDetails
            // 
            this.groupBoxProgressDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxProgressDetails.Controls.Add(this.labelCurrentObject);
            this.groupBoxProgressDetails.Controls.Add(this.labelRunningTask);
            this.groupBoxProgressDetails.Controls.Add(this.label2);
            this.groupBoxProgressDetails.Controls.Add(this.label1);
            this.groupBoxProgressDetails.Controls.Add(this.txtLogOutput);
            this.groupBoxProgressDetails.Location = new System.Drawing.Point(4, 181);
            this.groupBoxProgressDetails.Name = "groupBoxProgressDetails";
            this.groupBoxProgressDetails.Size = new System.Drawing.Size(731, 218);
            this.groupBoxProgressDetails.TabIndex = 0;
            this.groupBoxProgressDetails.TabStop = false;
            this.groupBoxProgressDetails.Text = "Progress";
            // 
            // labelCurrentObject
            // 
            this.labelCurrentObject.AutoSize = true;
            this.labelCurrentObject.Location = new System.Drawing.Point(91, 36);
            this.labelCurrentObject.Name = "labelCurrentObject";
            this.labelCurrentObject.Size = new System.Drawing.Size(0, 13);
            this.labelCurrentObject.TabIndex = 8;
            // 
            // labelRunningTask
            // 
            this.labelRunningTask.AutoSize = true;
            this.labelRunningTask.Location = new System.Drawing.Point(91, 17);
            this.labelRunningTask.Name = "labelRunningTask";
            this.labelRunningTask.Size = new System.Drawing.Size(0, 13);
            this.labelRunningTask.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Current Object:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Running Task:";
            // 
            // txtLogOutput
            // 
            this.txtLogOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogOutput.BackColor = System.Drawing.Color.White;
            this.txtLogOutput.Location = new System.Drawing.Point(2, 55);
            this.txtLogOutput.Name = "txtLogOutput";
            this.txtLogOutput.ReadOnly = true;
            this.txtLogOutput.Size = new System.Drawing.Size(725, 157);
            this.txtLogOutput.TabIndex = 4;
            this.txtLogOutput.TabStop = false;
            this.txtLogOutput.Text = "";
            // 
            // labelPageDescription
            // 
            this.labelPageDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPageDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPageDescription.Location = new System.Drawing.Point(6, 58);
            this.labelPageDescription.Name = "labelPageDescription";
            this.labelPageDescription.Size = new System.Drawing.Size(726, 34);
            this.labelPageDescription.TabIndex = 0;
            this.labelPageDescription.Text = "Page description...";
            // 
            // checkImportOnlyMessage
            // 
            this.checkImportOnlyMessage.AutoSize = true;
            this.checkImportOnlyMessage.Enabled = false;
            this.checkImportOnlyMessage.Location = new System.Drawing.Point(17, 158);
            this.checkImportOnlyMessage.Name = "checkImportOnlyMessage";
            this.checkImportOnlyMessage.Size = new System.Drawing.Size(456, 17);
            this.checkImportOnlyMessage.TabIndex = 8;
            this.checkImportOnlyMessage.Text = "For existing users ONLY restore messages (do not update other properties for existing users)";
            this.checkImportOnlyMessage.UseVisualStyleBackColor = true;
            // 
            // checkImportMessage
            // 
            this.checkImportMessage.AutoSize = true;
            this.checkImportMessage.Location = new System.Drawing.Point(17, 135);
            this.checkImportMessage.Name = "checkImportMessage";
            this.checkImportMessage.Size = new System.Drawing.Size(156, 17);
            this.checkImportMessage.TabIndex = 9;
            this.checkImportMessage.Text = "Restore messages for users";
            this.checkImportMessage.UseVisualStyleBackColor = true;
            this.checkImportMessage.CheckedChanged += new System.EventHandler(this.checkImportMessage_CheckedChanged);
            // 
            // Page6_SubscriberDoImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 452);
            this.Controls.Add(this.checkImportMessage);
            this.Controls.Add(this.checkImportOnlyMessage);
            this.Controls.Add(this.labelPageDescription);
            this.Controls.Add(this.groupBoxProgressDetails);
            this.Controls.Add(this.buttonCancelImport);
            this.Controls.Add(this.buttonStartImport);
            this.MaximizeBox = true;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "Page6_SubscriberDoImport";
            this.Text = "Do Subscribers Import";
            this.Load += new System.EventHandler(this.Page6_SubscriberDoImport_Load);
            this.Controls.SetChildIndex(this.buttonStartImport, 0);
            this.Controls.SetChildIndex(this.buttonCancelImport, 0);
            this.Controls.SetChildIndex(this.groupBoxProgressDetails, 0);
            this.Controls.SetChildIndex(this.labelPageDescription, 0);
            this.Controls.SetChildIndex(this.checkImportOnlyMessage, 0);
            this.Controls.SetChildIndex(this.checkImportMessage, 0);
            this.groupBoxProgressDetails.ResumeLayout(false);
            this.groupBoxProgressDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }

}
