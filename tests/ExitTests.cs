/*
 * Checks that leaving the wizard ends the whole process: answering Yes to the exit question,
 * closing page one, or opening page one while GenericXSD.xsd is missing. ExitTests starts
 * xunit.console under mono for one ExitChildTests method at a time, then judges that run by its
 * exit code and its printed output.
 */
using System.Diagnostics;
using System.IO;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    /// <summary>
    /// Leaving the program ends the process, so each case runs one of ExitChildTests in a test
    /// process of its own and looks at how that process ended.
    /// </summary>
    public class ExitTests
    {
        private static string RunChild(string pTest)
        {
            string strFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            // With -noappdomain and -method, the console runs only the named child case inside its
            // own process, so a program exit ends that whole run.
            var oStart = new ProcessStartInfo("mono", "xunit.console.exe DordaRa.Tests.dll -noappdomain -method DordaRa.Tests.ExitChildTests." + pTest)
            {
                WorkingDirectory = strFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process oChild = Process.Start(oStart))
            {
                // Standard output and standard error are both read to the end before the wait,
                // then checked together as one string.
                string strOutput = oChild.StandardOutput.ReadToEnd() + oChild.StandardError.ReadToEnd();
                Assert.True(oChild.WaitForExit(60000));
                // The child passes only when it exited with code 0 and printed "Starting:" but
                // neither "still running" nor "Finished:". That means the process ended inside the
                // test, before the call under test returned and before the runner printed its
                // summary.
                Assert.Equal(0, oChild.ExitCode);
                Assert.Contains("Starting:", strOutput);
                Assert.DoesNotContain("still running", strOutput);
                Assert.DoesNotContain("Finished:", strOutput);
                return strOutput;
            }
        }

        [Fact]
        public void ExitAnsweredYesOrClosingAPageEndsTheProgram()
        {
            Assert.Contains("answering \"Exit application?\" with Yes", RunChild("ExitAnsweredYes"));
            RunChild("ClosingAPage");
        }

        [Fact]
        public void WithoutTheSchemaPageOneShowsTheErrorAndEndsTheProgram()
        {
            string strSchema = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "GenericXSD.xsd");
            // The schema is moved aside and put back in finally, so later tests in this process
            // still find it even when the child fails.
            File.Move(strSchema, strSchema + ".away");
            try
            {
                Assert.Contains("answering \"DordaRa\" with OK", RunChild("PageOneWithoutSchema"));
            }
            finally
            {
                File.Move(strSchema + ".away", strSchema);
            }
        }
    }

    /// <summary>Run only by ExitTests, each in a process of its own.</summary>
    [Trait("Process", "Exits")]
    public class ExitChildTests
    {
        [Fact]
        public void ExitAnsweredYes()
        {
            Ui.Run(Wizard.LogIn);
            Ui.RunAnswering(() => Page1_MainForm.Default.buttonExit.PerformClick(), "Yes");
            // This line is printed only if the click returns, and RunChild counts that as a
            // failure.
            System.Console.WriteLine("still running");
        }

        [Fact]
        public void ClosingAPage()
        {
            Ui.Run(Wizard.LogIn);
            Ui.Run(() => Page1_MainForm.Default.Close());
            System.Console.WriteLine("still running");
        }

        [Fact]
        public void PageOneWithoutSchema()
        {
            Ui.RunAnswering(() => Page1_MainForm.Default.Show(), "OK");
            System.Console.WriteLine("still running");
        }
    }
}
