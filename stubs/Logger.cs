// Stand-in for the voicemail server's client library (not served anywhere): the log that the
// wizard writes. Lines go to a log file beside the exe while logging is started, and to a rich
// text box when one is attached; "(error)" and "(warning)" lines are counted.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Cisco.Utility
{
    public static class Logger
    {
        private static readonly object LogLock = new object();
        private static StreamWriter _logFile;
        private static RichTextBox _echoControl;

        /// <summary>Full path of the log file being written, or of the last one.</summary>
        public static string CurrentLogFileName { get; private set; } = "";
        /// <summary>"(error)" lines since logging was last started.</summary>
        public static int ErrorCount { get; private set; }
        /// <summary>"(warning)" lines since logging was last started.</summary>
        public static int WarningCount { get; private set; }

        /// <summary>
        /// Opens a new log file beside the exe, named from the prefix, the server and the time,
        /// and restarts the error and warning counts.
        /// </summary>
        public static void StartLogging(string pFilePrefix, string pServerName)
        {
            StopLogging();
            lock (LogLock)
            {
                string strName = string.Format("{0}{1}{2}_{3:yyyyMMdd_HHmmss_fff}.log", pFilePrefix,
                    string.IsNullOrEmpty(pFilePrefix) ? "" : "_", string.IsNullOrEmpty(pServerName) ? "DordaRa" : pServerName, DateTime.Now);
                CurrentLogFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), strName);
                _logFile = new StreamWriter(CurrentLogFileName, false) { AutoFlush = true };
                ErrorCount = 0;
                WarningCount = 0;
            }
        }

        /// <summary>
        /// Closes the log file; CurrentLogFileName keeps its name.
        /// </summary>
        public static void StopLogging()
        {
            lock (LogLock)
            {
                if (_logFile != null)
                {
                    _logFile.Dispose();
                    _logFile = null;
                }
            }
        }

        /// <summary>
        /// Log lines are also shown in this box, whichever thread logs them.
        /// </summary>
        public static void AttachRichTextEditControl(RichTextBox pControl)
        {
            _echoControl = pControl;
        }

        /// <summary>
        /// Writes one line to the log file (when one is open) and to the attached box.
        /// </summary>
        /// <param name="pText">the line</param>
        /// <param name="pAddTimeStamp">start the line with the time</param>
        /// <param name="pEchoToControl">show the line in the attached box</param>
        /// <param name="pHeaderLine">a line of the log's header, written to standard output too and not
        /// counted as an error or warning</param>
        /// <param name="pDebugOnly">write the line only while a debugger is attached</param>
        /// <param name="pShowMessageBox">also show the line in a message box</param>
        /// <param name="pFlush">unused: every line is flushed to the file as it is written</param>
        /// <param name="pSkipFile">leave the line out of the log file</param>
        public static void Log(string pText, bool pAddTimeStamp = true, bool pEchoToControl = true, bool pHeaderLine = false,
            bool pDebugOnly = false, bool pShowMessageBox = false, bool pFlush = false, bool pSkipFile = false)
        {
            if (pDebugOnly && !Debugger.IsAttached)
                return;
            string strLine = pAddTimeStamp ? DateTime.Now.ToString("HH:mm:ss.fff") + " " + pText : pText;
            lock (LogLock)
            {
                if (!pHeaderLine)
                {
                    if (pText.IndexOf("(error)", StringComparison.OrdinalIgnoreCase) >= 0)
                        ErrorCount++;
                    if (pText.IndexOf("(warning)", StringComparison.OrdinalIgnoreCase) >= 0)
                        WarningCount++;
                }
                if (_logFile != null && !pSkipFile)
                    _logFile.WriteLine(strLine);
            }
            if (pHeaderLine)
                Console.WriteLine(strLine);
            if (pEchoToControl)
                EchoToControl(strLine);
            if (pShowMessageBox)
                MessageBox.Show(pText, "DordaRa", MessageBoxButtons.OK, pText.Contains("(error)") ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        /// <summary>
        /// Notes that a method was entered, in the log file only.
        /// </summary>
        public static void LogMethodEntry(string pMethodName, object pCaller)
        {
            Log(string.Format("Entering {0}.{1}", pCaller == null ? "" : pCaller.GetType().Name, pMethodName), true, false);
        }

        private static void EchoToControl(string pLine)
        {
            RichTextBox oControl = _echoControl;
            if (oControl == null || oControl.IsDisposed)
                return;
            MethodInvoker oAppend = () => oControl.AppendText(pLine + Environment.NewLine);
            if (oControl.InvokeRequired)
                oControl.BeginInvoke(oAppend);
            else
                oAppend();
        }
    }
}
