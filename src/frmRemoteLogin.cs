/*
 * Collects a server name, login name and password and logs in to the server's database through
 * GlobalItems.CurrentConnectionServer.LoginDatabase. Empty fields or a failed login are reported
 * in a message box, and the form stays open for another try. On success the form hides itself and
 * shows Page1_MainForm.Default. The first instance constructed is kept as the shared Default, so
 * later code reaches this same hidden window and its public text boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cisco.Unity.Connection;

namespace DordaRa
{
    /// <summary>
    /// Start window: logs in to the Unity Connection server's database and then opens the first
    /// wizard page.
    /// </summary>
    public class frmRemoteLogin : Form
    {

        #region Default Instance

        private static frmRemoteLogin _defaultInstance;

        public frmRemoteLogin()
        {
            InitializeComponent();

            // The instance Program.Main creates becomes the shared Default that the pages read the
            // server name from.
            if (_defaultInstance == null)
                _defaultInstance = this;
        }

        /// <summary>
        /// Gives the first instance ever constructed. Only when none exists does it create one, and
        /// that new form's constructor registers it.
        /// </summary>
        public static frmRemoteLogin Default
        {
            get
            {
                if (_defaultInstance == null)
                    _defaultInstance = new frmRemoteLogin();

                return _defaultInstance;
            }
        }

        #endregion

        private IContainer components;
        public TextBox txtServerName;
        public TextBox txtLoginName;
        public TextBox txtPassword;
        private Label labelServerName;
        private Label labelLoginName;
        private Label labelPassword;
        internal Button buttonLogin;
        internal Button buttonExit;
        private PictureBox pictureLock;

        #region Event Subs : Buttons

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // Server and login names count as empty when they hold only blanks. The password is
            // checked and sent untrimmed, so any blanks in it are kept.
            if (txtServerName.Text.Trim().Length == 0 || txtLoginName.Text.Trim().Length == 0 || txtPassword.Text.Length == 0)
            {
                MessageBox.Show("Please enter the server name, login name and password.", "Login", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // LoginDatabase runs on the UI thread and blocks it until the server answers or the
            // call fails; the wait cursor covers that time.
            Cursor = Cursors.WaitCursor;
            DbFetchResult oResult = GlobalItems.CurrentConnectionServer.LoginDatabase(txtServerName.Text.Trim(), txtLoginName.Text.Trim(), txtPassword.Text);
            Cursor = Cursors.Default;

            if (!oResult.Successful)
            {
                MessageBox.Show("Unable to log in to the Unity Connection server " + txtServerName.Text.Trim() + ". Error: " + oResult.ErrorDetails, "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The login window stays loaded but hidden, so the pages can still read the server name.
            Hide();
            Page1_MainForm.Default.Show();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The window icon is read from the resources of FrmWizardPageBase, not of this form.
        /// AcceptButton makes Enter press Login.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWizardPageBase));
            txtServerName = new TextBox();
            txtLoginName = new TextBox();
            txtPassword = new TextBox();
            labelServerName = new Label();
            labelLoginName = new Label();
            labelPassword = new Label();
            buttonLogin = new Button();
            buttonExit = new Button();
            pictureLock = new PictureBox();
            ((ISupportInitialize)pictureLock).BeginInit();
            SuspendLayout();
            //
            // pictureLock
            //
            pictureLock.Image = DordaRa.Properties.Resources.authentication_lock_128;
            pictureLock.Location = new Point(12, 12);
            pictureLock.Name = "pictureLock";
            pictureLock.Size = new Size(128, 128);
            pictureLock.TabIndex = 0;
            pictureLock.TabStop = false;
            //
            // labelServerName
            //
            labelServerName.AutoSize = true;
            labelServerName.Location = new Point(155, 22);
            labelServerName.Name = "labelServerName";
            labelServerName.Size = new Size(70, 13);
            labelServerName.Text = "Server name:";
            //
            // txtServerName
            //
            txtServerName.Location = new Point(245, 19);
            txtServerName.Name = "txtServerName";
            txtServerName.Size = new Size(200, 20);
            txtServerName.TabIndex = 1;
            //
            // labelLoginName
            //
            labelLoginName.AutoSize = true;
            labelLoginName.Location = new Point(155, 55);
            labelLoginName.Name = "labelLoginName";
            labelLoginName.Size = new Size(65, 13);
            labelLoginName.Text = "Login name:";
            //
            // txtLoginName
            //
            txtLoginName.Location = new Point(245, 52);
            txtLoginName.Name = "txtLoginName";
            txtLoginName.Size = new Size(200, 20);
            txtLoginName.TabIndex = 2;
            //
            // labelPassword
            //
            labelPassword.AutoSize = true;
            labelPassword.Location = new Point(155, 88);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new Size(56, 13);
            labelPassword.Text = "Password:";
            //
            // txtPassword
            //
            txtPassword.Location = new Point(245, 85);
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(200, 20);
            txtPassword.TabIndex = 3;
            txtPassword.UseSystemPasswordChar = true;
            //
            // buttonLogin
            //
            buttonLogin.Image = DordaRa.Properties.Resources.ok_24;
            buttonLogin.ImageAlign = ContentAlignment.MiddleRight;
            buttonLogin.Location = new Point(238, 120);
            buttonLogin.Name = "buttonLogin";
            buttonLogin.Size = new Size(101, 30);
            buttonLogin.TabIndex = 4;
            buttonLogin.Text = "&Login";
            buttonLogin.UseVisualStyleBackColor = true;
            buttonLogin.Click += buttonLogin_Click;
            //
            // buttonExit
            //
            buttonExit.Image = DordaRa.Properties.Resources.door_back_24;
            buttonExit.ImageAlign = ContentAlignment.MiddleRight;
            buttonExit.Location = new Point(345, 120);
            buttonExit.Name = "buttonExit";
            buttonExit.Size = new Size(101, 30);
            buttonExit.TabIndex = 5;
            buttonExit.Text = "E&xit";
            buttonExit.UseVisualStyleBackColor = true;
            buttonExit.Click += buttonExit_Click;
            //
            // frmRemoteLogin
            //
            AcceptButton = buttonLogin;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(465, 165);
            Controls.Add(pictureLock);
            Controls.Add(labelServerName);
            Controls.Add(txtServerName);
            Controls.Add(labelLoginName);
            Controls.Add(txtLoginName);
            Controls.Add(labelPassword);
            Controls.Add(txtPassword);
            Controls.Add(buttonLogin);
            Controls.Add(buttonExit);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmRemoteLogin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DordaRa - Log in to Unity Connection";
            ((ISupportInitialize)pictureLock).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
