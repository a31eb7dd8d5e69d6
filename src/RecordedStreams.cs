using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cisco.Utility;
using Cisco.Unity.Connection;

namespace DordaRa
{
    /// <summary>
    /// Manager class for excpetion recorded names and prompts.
    /// </summary>
    /// <remarks>
    /// Requires ConnectionDatabaseFunctions class for the Connection server.
    /// It is the callers responsibility to initalize and connect to the DatabaseFunctions instance before calling any
    /// methods on this class.
    /// </remarks>
    public class RecordedStreams : IDisposable
    {
        /// <summary>
        /// Describes one recorded stream waiting to be processed; the owner description and owner
        /// object id identify whose stream it is.
        /// </summary>
        internal struct StreamDetails
        {
            internal string GreetingType { get; set; }
            internal int LanguageCode { get; set; }
            internal int InterviewerQuestionNumber { get; set; }
            internal string StreamOwnerDescription { get; set; }
            internal string StreamOwnerObjectId { get; set; }
        };

        /// <summary>
        /// A default BlockingCollection is backed by a ConcurrentQueue, so streams are taken in the
        /// order they were added.
        /// </summary>
        private BlockingCollection<StreamDetails> _streamProcessingQueue = new BlockingCollection<StreamDetails>();
        /// <summary>
        /// Paths of temporary files allocated by this instance, kept so they can be found again for
        /// deletion.
        /// </summary>
        private ConcurrentQueue<string> _temporaryFilesAllocated;
        private CancellationTokenSource _backgroundQueueTaskTokenSource = new CancellationTokenSource();
        private ConnectionServer _connectionServer;
        public string LastError { get; private set; }
        private Action<string, int, int> _objectStatusUpdate;
        public int TotalStreamsSentToServer { get; private set; } = 0;
        public int TotalFailedStreams { get; private set; } = 0;
        /// <summary>
        /// Reads the live queue count, which can change between two reads while the background task
        /// is taking items.
        /// </summary>
        public int StreamsYetToBeProcessed
        {
            get { return _streamProcessingQueue.Count; }
        }

        public Task StreamProcessingTask { get; private set; }

        /// <summary>
        /// Throws ArgumentException when the server is null or its database connection is not in
        /// the Connected state, so every later method can use the connection without checking it.
        /// </summary>
        public RecordedStreams(ConnectionServer pTargetConnectionServer)
        {
            //Ensure that the database functions class is usable
            if (pTargetConnectionServer == null ||
                pTargetConnectionServer.DatabaseConnectionStatus != Cisco.Unity.Connection.ConnectionStatus.Connected)
                throw new ArgumentException("Invalid ConnectionServer passed to RecordedStreams constructor");

            _connectionServer = pTargetConnectionServer;
            _temporaryFilesAllocated = new ConcurrentQueue<string>();
        }

        /// <summary>
        /// Processing is terminated before the queue and token source are disposed so the worker
        /// sees cancellation before those objects go away.
        /// </summary>
        public void Dispose()
        {
            //Stop background streaming thread
            TerminateProcessingStreamsQueue();
            if (_streamProcessingQueue != null)
                _streamProcessingQueue.Dispose();

            if (_backgroundQueueTaskTokenSource != null)
                _backgroundQueueTaskTokenSource.Dispose();
        }

        /// <summary>
        /// Terminate processing of streams from server to Connection Server
        /// </summary>
        public void TerminateProcessingStreamsQueue()
        {
            // Logged on every call, including from Dispose, so the count below records how much
            // work was dropped.
            Logger.Log("Terminating stream processing thread early...");
            Logger.Log("Streams left to be processed at termination time=" + (_streamProcessingQueue == null ? 0 : _streamProcessingQueue.Count));
            
            //If the Background queue processing task has been initalized, cancel it's exection
            if (StreamProcessingTask != null && _backgroundQueueTaskTokenSource != null)
                _backgroundQueueTaskTokenSource.Cancel();


            //Clear the stream queue so that any pending events do not attempt to get tripped by the worker thread.
            if (_streamProcessingQueue != null)
            {
                // CompleteAdding comes before draining so nothing new can be added while the queue
                // is emptied; any later Add throws InvalidOperationException.
                _streamProcessingQueue.CompleteAdding();
                while (_streamProcessingQueue.Count > 0)
                {
                    StreamDetails omsg;
                    _streamProcessingQueue.TryTake(out omsg);
                }
                _streamProcessingQueue.Dispose();
                _streamProcessingQueue = null;
            }
        }

        /// <summary>
        /// For testing the ability to upload a WAV file to the FTP folder on the Connection Server - not completely deterministic since we don't have a way to know if the WAV was uploaded correctly, just that we got an expected HTTP return code from the server.
        /// </summary>
        /// <param name="pErrorDescription"></param>
        /// <returns></returns>
        public bool CanUploadWavFile(out string pErrorDescription)
        {
            // Stays empty when beep.wav is missing; that case is only logged and returns false.
            pErrorDescription = "";
            Logger.LogMethodEntry("CanUploadWavFile", this);

            //Save file containing beep tones to a local path
            string pathToBeepFile = Directory.GetParent(Application.ExecutablePath) + @"\WavTool\beep.wav";
            if (!File.Exists(pathToBeepFile))
            {
                Logger.Log("(error) path to beep.wav file not found in CanUploadWavFile on RecordedStreams.cs:" + pathToBeepFile);
                return false;
            }

            //Get remote file path for aav file on target server
           string remoteFileName =  _connectionServer.DatabaseFunctions.GetRemoteFileName();
           // A true result only means the server returned an expected response code, not that the
           // file arrived intact.
           if(!ConnectionWAVFiles.UploadWavFile(_connectionServer.DatabaseServerName, _connectionServer.DatabaseLoginName, _connectionServer.DatabaseLoginPassword, pathToBeepFile, remoteFileName, _connectionServer.HttpProxyLoginName,_connectionServer.HttpProxyPassword))
           {
                pErrorDescription = ConnectionWAVFiles.LastError;
                return false;
           }
           return true;
        }
    }
}
