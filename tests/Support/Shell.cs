using System;
using System.Diagnostics;
using System.IO;

namespace DordaRa.Tests.Support
{
    /// <summary>
    /// Notes what the desktop is asked to open: an xdg-open first on PATH writes its argument to a
    /// file instead of starting a browser or an editor.
    /// </summary>
    public static class Shell
    {
        public static string Opened(Action pAction)
        {
            string strFolder = TestData.NewFolder();
            string strOpened = Path.Combine(strFolder, "opened");
            string strScript = Path.Combine(strFolder, "xdg-open");
            File.WriteAllText(strScript, "#!/bin/sh\necho \"$@\" > " + strOpened + "\n");
            Process.Start("chmod", "+x " + strScript).WaitForExit();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", strFolder + ":" + strPath);
            try
            {
                pAction();
                for (int i = 0; i < 50 && !File.Exists(strOpened); i++)
                    System.Threading.Thread.Sleep(100);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", strPath);
            }
            return File.Exists(strOpened) ? File.ReadAllText(strOpened).Trim() : null;
        }
    }
}
