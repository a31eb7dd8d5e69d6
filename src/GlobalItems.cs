using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Cisco.Unity.Connection;
using Cisco.Utility;

// ReSharper disable once CheckNamespace
namespace DordaRa
{
    /// <summary>
    /// The global variables used throughout the application
    /// </summary>
    class GlobalItems
    {
        /// <summary>
        /// Shared state for the wizard pages; all of these are static and live for the whole
        /// process.
        /// </summary>
        public static bool bRunningInDebugger = false;    // is this assembly running inside the debugger
        public static string[] oXmlFiles = null;
        public static string[] oWavFiles = null;
        public static List<UserData> oUserData = new List<UserData>();
        internal static ConnectionServer CurrentConnectionServer = new ConnectionServer();
        static bool _userCancelationRequested = false;
        static readonly object CancelLock = new object();
        /// <summary>
        /// Read and written under a lock because a worker thread can check the flag while the UI
        /// thread sets it.
        /// </summary>
        internal static bool UserCancelationRequested
        {
            get
            {
                lock (CancelLock)
                {
                    return _userCancelationRequested;
                }
            }
            set
            {
                lock (CancelLock)
                {
                    _userCancelationRequested = value;
                }
            }
        }
        /// <summary>
        /// Close files and exit after prompting the user
        /// </summary>
        internal static void FinalExit(bool pAskToExit, Form pCallingForm = null)
        {
            // When true, answering No leaves the application running and skips all cleanup.
            if (pAskToExit)
            {
                if (MessageBox.Show("Are you sure you want to exit?", "Exit application?", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            // Logging stops before the database is closed, so errors raised while closing are not
            // logged.
            Logger.StopLogging();

            // The settings database is only closed when a server connection exists.
            if (CurrentConnectionServer.CxnDbConnection !=null)
            {
                CurrentConnectionServer.CxnDbConnection.Close();
                CurrentConnectionServer.CxnDbConnection.Dispose();
                SettingsAccessDatabaseFunctions.CloseDatabase();
            }


         // Ends the process straight away with code 0. Any code after a call to FinalExit never
         // runs, including the FormClosed handlers of other pages.
         Environment.Exit(0);
        }

        /// <summary>
        /// Opens a document (the help page, a log file) with the desktop's default program.
        /// Mono's shell execute tries to run the file itself as a program, so on Unix the
        /// desktop's xdg-open is asked instead, with the Windows separators the paths are built
        /// with turned into '/'.
        /// </summary>
        internal static void OpenDocument(string pPath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + pPath.Replace('\\', '/') + "\"");
            else
                Process.Start(pPath);
        }

        /// <summary>
        /// Opens the help file
        /// </summary>   
        internal static void OpenHelpFile()
        {
            string helpFilePath;
            // The help page is looked up in a Help folder next to the executable and not in the
            // working directory.
            helpFilePath = Directory.GetParent(Application.ExecutablePath) + "\\Help\\DordaRa.htm";

            if (File.Exists(helpFilePath))
            {
                try
                {
                    // Opens the page with the shell's default handler for .htm files, usually the
                    // web browser.
                    OpenDocument(helpFilePath);
                }
                catch (FileNotFoundException)
                {
                    MessageBox.Show("Error launching help file, file not found: " + helpFilePath, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                catch (ObjectDisposedException er)
                {
                    MessageBox.Show("Error launching help file, object disposed: " + er.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Win32Exception er)
                {
                    // Raised when no program is associated with the file type or the shell cannot
                    // start it.
                    MessageBox.Show("Error launching help file, Win32Exception: " + er.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception er)
                {
                    MessageBox.Show("Error launching help file: " + er.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                MessageBox.Show("Help file not found under install directory", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


    }
}
