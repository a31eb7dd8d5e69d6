/*
 * Checks page one's folder browse and page two's XSD validation: which folders are accepted, how
 * many files are found below them, what is saved in Settings, and how an invalid file is opened.
 * Run starts outside programs and returns their output, for a lower-privilege child run, open-file
 * checks and process lookups. Saved values are read back with Settings.Default.Reload.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaRa.Properties;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class PageOneAndTwoTests
    {
        [Fact]
        public void BrowseCollectsFilesBelowTheFolderAndRemembersIt()
        {
            Ui.Run(Wizard.LogIn);

            Wizard.Browse(StandIn.ImportFolder);

            // Both the box and the saved folder hold the chosen path with a backslash appended.
            Assert.Equal(StandIn.ImportFolder + "\\", Ui.Get(() => Page1_MainForm.Default.textXMLRootFolder.Text));
            Assert.True(Ui.Get(() => Page1_MainForm.Default.buttonNext.Enabled));
            // The fixed import folder yields 7 XML files and 7 WAV files, counted across its
            // subfolders.
            Assert.Equal(7, GlobalItems.oXmlFiles.Length);
            Assert.Equal(7, GlobalItems.oWavFiles.Length);
            Settings.Default.Reload();
            Assert.Equal(StandIn.ImportFolder + "\\", Settings.Default.LastSelectedXMLRootFolderLocation);
        }

        [Fact]
        public void FolderWithoutXmlShowsMessageAndKeepsNextOff()
        {
            Ui.Run(Wizard.LogIn);
            // A good folder is browsed first so the saved folder holds a known value; the failed
            // browse that follows must leave that value unchanged.
            Wizard.Browse(StandIn.ImportFolder);

            string[] oDialogs = Wizard.Browse(TestData.NewFolder(), "OK");

            Assert.Equal("Invalid folder selection.", oDialogs.Last());
            Assert.Equal("", Ui.Get(() => Page1_MainForm.Default.textXMLRootFolder.Text));
            Assert.False(Ui.Get(() => Page1_MainForm.Default.buttonNext.Enabled));
            Settings.Default.Reload();
            Assert.Equal(StandIn.ImportFolder + "\\", Settings.Default.LastSelectedXMLRootFolderLocation);
        }

        [Fact]
        public void FolderWithAnUnreadableSubfolderIsRefusedWithAMessage()
        {
            string strFolder = TestData.NewFolder();
            TestData.Mailbox(strFolder, "1", "ok", "100");
            // chmod 000 takes every permission from the new subfolder. The environment variable
            // passes the folder path to the child process, which inherits it.
            Run("chmod", "000 " + Directory.CreateDirectory(Path.Combine(strFolder, "locked")).FullName);
            Environment.SetEnvironmentVariable("DORDARA_TEST_FOLDER", strFolder);

            // Root reads every folder, so the browse runs in a child test process without that right.
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            // setpriv removes from the child's bounding set the two capabilities that let a
            // privileged process read past file modes; xunit.console then runs the single child
            // case.
            string strOutput = Run("setpriv", "--bounding-set -dac_override,-dac_read_search mono " + strDir + "xunit.console.exe " +
                strDir + "DordaRa.Tests.dll -noappdomain -method DordaRa.Tests.UnreadableFolderChildTests.BrowseShowsTheError");

            // The console's summary line decides the result: exactly one test ran and none failed.
            Assert.Contains("Total: 1, Errors: 0, Failed: 0", strOutput);
        }

        [Fact]
        public void ValidationSortsFilesAndWritesTheReportUnlessTurnedOff()
        {
            Ui.Run(Wizard.LogIn);
            Wizard.Browse(StandIn.ImportFolder);
            Ui.Run(() => Page1_MainForm.Default.buttonNext.PerformClick());
            var oPage2 = Page2_ValidateXMLFilesWithXSD.Default;

            string strOpened = Shell.Opened(() => Assert.Equal(new[] { "Validation Completed" }, Wizard.Validate(false, "Yes")));
            // Lists the descriptors this process holds open under /proc; after validation, neither
            // a file from the import folder nor the schema may still be open.
            string strOpenFiles = Run("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd");
            Assert.DoesNotContain(StandIn.ImportFolder, strOpenFiles);
            Assert.DoesNotContain("GenericXSD.xsd", strOpenFiles);

            Assert.Equal("Total Count: 6", Ui.Get(() => Ui.Find<Label>(oPage2, "LabelValidatedFiles").Text));
            Assert.Equal("Total Count: 1", Ui.Get(() => Ui.Find<Label>(oPage2, "LabelInvalidatedFiles").Text));
            Assert.EndsWith("broken.xml", oPage2.dtInvalidatedXMLFile.Rows[0][0].ToString());
            string strReport = Cisco.Utility.Logger.CurrentLogFileName;
            // Logger builds a log name from the prefix, an underscore, the server and the time, so
            // the report's name starts with "ValidationReport_".
            Assert.StartsWith("ValidationReport_", Path.GetFileName(strReport));
            Assert.Equal(strReport, strOpened);
            Assert.Contains("(error) The element 'configuration' has incomplete content", File.ReadAllText(strReport));
            // The one "(error)" line, for broken.xml, is the only one counted.
            Assert.Equal(1, Cisco.Utility.Logger.ErrorCount);
            Assert.True(Ui.Get(() => oPage2.buttonNext.Enabled));

            // With true, no new report is started: CurrentLogFileName still names the first one,
            // and the saved setting reads true.
            Assert.Equal(new[] { "Validation Completed" }, Wizard.Validate(true, "OK"));

            Assert.Equal(strReport, Cisco.Utility.Logger.CurrentLogFileName);
            Settings.Default.Reload();
            Assert.True(Settings.Default.DonotGenerateValidationReport);
        }

        [Fact]
        public void FileThatIsNotWellFormedIsInvalid()
        {
            Ui.Run(Wizard.LogIn);
            string strFolder = TestData.NewFolder();
            TestData.Mailbox(strFolder, "1", "ok", "100");
            // The file ends after an open tag, so it is not well-formed XML; it must land in the
            // invalid table while 1.xml still validates.
            File.WriteAllText(Path.Combine(strFolder, "cut.xml"), "<mailbox id=\"2\"><configuration>");
            Wizard.Browse(strFolder);
            Ui.Run(() => Page1_MainForm.Default.buttonNext.PerformClick());

            Wizard.Validate(true, "OK");

            var oPage2 = Page2_ValidateXMLFilesWithXSD.Default;
            Assert.Equal(new[] { "1.xml" }, oPage2.dtValidatedXMLFile.Rows.Cast<System.Data.DataRow>().Select(r => Path.GetFileName(r[0].ToString())));
            Assert.Equal(new[] { "cut.xml" }, oPage2.dtInvalidatedXMLFile.Rows.Cast<System.Data.DataRow>().Select(r => Path.GetFileName(r[0].ToString())));
        }

        [Fact]
        public void DoubleClickOpensTheFileInNotepad()
        {
            // Putting the repository's stubs folder first on PATH means a program started by name
            // is looked up there before anywhere else.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(StandIn.RepoRoot, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Ui.Run(Wizard.LogIn);
            Wizard.Browse(StandIn.ImportFolder);
            Ui.Run(() => Page1_MainForm.Default.buttonNext.PerformClick());
            Wizard.Validate(true, "OK");
            var oPage2 = Page2_ValidateXMLFilesWithXSD.Default;

            Ui.RunAnswering(() => Wizard.DoubleClickCell(Ui.Find<DataGridView>(oPage2, "dgInvalideXMLFile"), 0), "Yes");

            string strShown = null;
            // Polls up to 50 times at 100 ms, about 5 seconds, until pgrep -a prints a running
            // xmessage with its command line.
            for (int i = 0; i < 50 && string.IsNullOrEmpty(strShown); i++)
            {
                System.Threading.Thread.Sleep(100);
                strShown = Run("pgrep", "-a xmessage");
            }
            Assert.Contains("import//support/broken.xml", strShown);
            // Kills the window so it does not outlive the test.
            Run("pkill", "xmessage");
        }

        private static string Run(string pProgram, string pArguments)
        {
            // Only standard output is captured; the call waits for the program to end and returns
            // what it printed.
            var oStart = new ProcessStartInfo(pProgram, pArguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process oProcess = Process.Start(oStart))
            {
                string strOutput = oProcess.StandardOutput.ReadToEnd();
                oProcess.WaitForExit();
                return strOutput;
            }
        }
    }

    /// <summary>Run only by FolderWithAnUnreadableSubfolderIsRefusedWithAMessage, in a process of its own.</summary>
    [Trait("Process", "Child")]
    public class UnreadableFolderChildTests
    {
        [Fact]
        public void BrowseShowsTheError()
        {
            // The folder path comes from the environment variable set by the parent test.
            string[] oDialogs = Wizard.Browse(Environment.GetEnvironmentVariable("DORDARA_TEST_FOLDER"), "OK");

            Assert.Equal("Invalid folder selection.", oDialogs.Last());
            Assert.Equal("", Ui.Get(() => Page1_MainForm.Default.textXMLRootFolder.Text));
            Assert.False(Ui.Get(() => Page1_MainForm.Default.buttonNext.Enabled));
        }
    }
}
