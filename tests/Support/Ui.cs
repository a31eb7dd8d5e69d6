using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DordaRa.Tests.Support
{
    /// <summary>
    /// Runs test code on one long-lived UI thread, as the program's forms expect, and answers the
    /// modal dialogs that code opens.
    /// </summary>
    public static class Ui
    {
        private static readonly Control Marshal = StartUiThread();

        private static Control StartUiThread()
        {
            Control oControl = null;
            var oReady = new ManualResetEventSlim();
            var oThread = new Thread(() =>
            {
                oControl = new Control();
                oControl.CreateControl();
                var unused = oControl.Handle;
                oReady.Set();
                Application.Run();
            }) { IsBackground = true };
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Start();
            oReady.Wait();
            return oControl;
        }

        /// <summary>Runs the action on the UI thread and rethrows what it throws.</summary>
        public static void Run(Action pAction)
        {
            Exception oError = null;
            Marshal.Invoke((MethodInvoker)(() =>
            {
                try { pAction(); }
                catch (Exception ex) { oError = ex; }
            }));
            if (oError != null)
                throw new Exception("UI action failed: " + oError.Message, oError);
        }

        public static T Get<T>(Func<T> pFunc)
        {
            T oValue = default(T);
            Run(() => oValue = pFunc());
            return oValue;
        }

        /// <summary>
        /// Runs the action on the UI thread; each modal dialog it opens is answered in turn by
        /// clicking the button with the next text of pAnswers; a dialog without that button, or
        /// one past the answers, is closed with its first button. Returns the titles of the
        /// dialogs answered.
        /// </summary>
        public static string[] RunAnswering(Action pAction, params string[] pAnswers)
        {
            var oTitles = new System.Collections.Generic.List<string>();
            Run(() =>
            {
                var oTimer = new System.Windows.Forms.Timer { Interval = 100 };
                oTimer.Tick += (s, e) =>
                {
                    Form oDialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !(f is Cisco.Utility.FrmSplashScreen));
                    if (oDialog == null)
                        return;
                    string strAnswer = oTitles.Count < pAnswers.Length ? pAnswers[oTitles.Count] : null;
                    Button oButton = Buttons(oDialog).FirstOrDefault(b => b.Text.Replace("&", "").Trim() == strAnswer)
                        ?? Buttons(oDialog).FirstOrDefault();
                    if (oButton == null)
                        return;
                    oTitles.Add(oDialog.Text);
                    Console.WriteLine("answering \"" + oDialog.Text + "\" with " + oButton.Text.Replace("&", "").Trim());
                    FillFolderBrowser(oDialog);
                    oButton.PerformClick();
                };
                oTimer.Start();
                try { pAction(); }
                finally { oTimer.Dispose(); }
            });
            return oTitles.ToArray();
        }

        /// <summary>The folder that a folder browser dialog answered by RunAnswering picks.</summary>
        public static string FolderToPick;

        /// <summary>
        /// Picks FolderToPick in Mono's folder browser, as a user picking it in the tree does.
        /// </summary>
        private static void FillFolderBrowser(Form pDialog)
        {
            FieldInfo oOwner = pDialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
            var oBrowser = oOwner == null ? null : oOwner.GetValue(pDialog) as FolderBrowserDialog;
            if (oBrowser != null)
                typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oBrowser, FolderToPick);
        }

        private static System.Collections.Generic.IEnumerable<Button> Buttons(Control pParent)
        {
            foreach (Control oChild in pParent.Controls)
            {
                if (oChild is Button)
                    yield return (Button)oChild;
                foreach (Button oButton in Buttons(oChild))
                    yield return oButton;
            }
        }

        /// <summary>A control of the form found by its name.</summary>
        public static T Find<T>(Form pForm, string pName) where T : Control
        {
            return (T)pForm.Controls.Find(pName, true).Single();
        }
    }
}
