using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cisco.Unity.Connection;

namespace DordaRa.Tests.Support
{
    /// <summary>
    /// Walks the wizard as a user does: each step clicks the page's own buttons and answers its
    /// dialogs. Runs on the UI thread.
    /// </summary>
    public static class Wizard
    {
        /// <summary>Logs in through the start window, once per test run.</summary>
        public static void LogIn()
        {
            if (GlobalItems.CurrentConnectionServer.DatabaseConnectionStatus == ConnectionStatus.Connected)
                return;
            var oLogin = frmRemoteLogin.Default;
            oLogin.Show();
            oLogin.txtServerName.Text = StandIn.Server;
            oLogin.txtLoginName.Text = StandIn.Login;
            oLogin.txtPassword.Text = StandIn.Password;
            oLogin.buttonLogin.PerformClick();
        }

        /// <summary>
        /// Page 1's Browse, picking pFolder in the folder dialog. Returns the titles of the dialogs
        /// answered.
        /// </summary>
        public static string[] Browse(string pFolder, params string[] pFurtherAnswers)
        {
            Ui.FolderToPick = pFolder;
            Ui.Run(() => ShowOnly(Page1_MainForm.Default));
            return Ui.RunAnswering(() => Click(Page1_MainForm.Default, "buttonBrowseForBackupFile"),
                new[] { "OK" }.Concat(pFurtherAnswers).ToArray());
        }

        /// <summary>Page 2's Start Validation, answering the summary with pAnswer.</summary>
        public static string[] Validate(bool pNoReport, params string[] pAnswers)
        {
            return Ui.RunAnswering(() =>
            {
                var oPage2 = Page2_ValidateXMLFilesWithXSD.Default;
                Ui.Find<CheckBox>(oPage2, "checkDoNotGenerateValidationReport").Checked = pNoReport;
                Click(oPage2, "buttonValidateXMLFiles");
            }, pAnswers);
        }

        /// <summary>Logs in, browses the folder, validates and goes on to page 3.</summary>
        public static Page3_SelectUsersToImport ToPage3(string pFolder)
        {
            Ui.Run(LogIn);
            Browse(pFolder);
            Ui.Run(() => Page1_MainForm.Default.buttonNext.PerformClick());
            Validate(true, "OK");
            Ui.Run(() => Page2_ValidateXMLFilesWithXSD.Default.buttonNext.PerformClick());
            return Page3_SelectUsersToImport.Default;
        }

        /// <summary>Ticks the rows of page 3 whose alias is given, by clicking their check box cell.</summary>
        public static void Select(Page3_SelectUsersToImport pPage3, params string[] pAliases)
        {
            foreach (DataGridViewRow oRow in pPage3.dataGridUsersFromXMLFiles.Rows)
            {
                if (pAliases.Contains(oRow.Cells["Alias"].Value.ToString()))
                    ClickCell(pPage3.dataGridUsersFromXMLFiles, oRow.Index);
            }
        }

        /// <summary>From page 3 with the given users ticked on to page 5, with pTemplate chosen on page 4.</summary>
        public static Page5_ConflictResolutionSubscriber ToPage5(string pFolder, string pTemplate, params string[] pAliases)
        {
            Page3_SelectUsersToImport oPage3 = ToPage3(pFolder);
            Ui.Run(() =>
            {
                Select(oPage3, pAliases);
                oPage3.buttonNext.PerformClick();
                ComboBox oCombo = Page4_ChooseTemplates.Default.comboTemplateNewSubscriber;
                oCombo.SelectedIndex = oCombo.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(pTemplate);
                Page4_ChooseTemplates.Default.buttonNext.PerformClick();
            });
            return Page5_ConflictResolutionSubscriber.Default;
        }

        /// <summary>Shows the page and hides the other wizard pages, as if the user were on it.</summary>
        public static void ShowOnly(Form pPage)
        {
            foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
            {
                if (oForm is FrmWizardPageBase && oForm != pPage)
                    oForm.Hide();
            }
            pPage.Show();
        }

        public static void Click(Form pForm, string pButtonName)
        {
            Ui.Find<Button>(pForm, pButtonName).PerformClick();
        }

        /// <summary>A mouse click on a grid cell of the first column.</summary>
        public static void ClickCell(DataGridView pGrid, int pRow)
        {
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(pGrid, new object[] { new DataGridViewCellEventArgs(0, pRow) });
        }

        /// <summary>A double click on a grid cell of the first column.</summary>
        public static void DoubleClickCell(DataGridView pGrid, int pRow)
        {
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(pGrid, new object[] { new DataGridViewCellEventArgs(0, pRow) });
        }

        /// <summary>Grid rows as "column=value" text, for the columns asked for.</summary>
        public static string[] Rows(DataGridView pGrid, params string[] pColumns)
        {
            return pGrid.Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" ", pColumns.Select(c => r.Cells[c].Value.ToString())))
                .ToArray();
        }
    }
}
