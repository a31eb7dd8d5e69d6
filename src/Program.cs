using System;
using System.Windows.Forms;

namespace DordaRa
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Visual styles and the text rendering default must be set before the first form is
            // created, so these two calls stay ahead of Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //Display main login form and kick off application
            Application.Run(new frmRemoteLogin());
        }
    }
}
