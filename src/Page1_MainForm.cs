/*
 * Runs the first page of a wizard. On load it checks that GenericXSD.xsd sits beside the
 * executable and disables navigation. The Browse button lets the user pick a root folder, which is
 * searched recursively for .xml and .wav files whose paths go into GlobalItems. Next is enabled
 * only when at least one XML file is found, and that folder is saved in the application settings
 * as the starting point for the next browse. A static default instance gives the rest of the
 * program one shared copy of the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DordaRa
{
    public class Page1_MainForm : FrmWizardPageBase
    {

        #region Default Instance

        /// <summary>
        /// Holds the first instance ever constructed, or the one created by Default; it is cleared
        /// only by the FormClosed handler, which Default attaches to the instances it creates
        /// itself.
        /// </summary>
        private static Page1_MainForm _defaultInstance;
        public Page1_MainForm()
        {
            InitializeComponent();

            if (_defaultInstance == null)
                _defaultInstance = this;
        }

        private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }

        /// <summary>
        /// Returns the shared page, creating one when none exists; the constructor already stores
        /// the new object, so the assignment here has the same result, and only this path wires up
        /// the reset on close.
        /// </summary>
        public static Page1_MainForm Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page1_MainForm();
                    _defaultInstance.FormClosed += defaultInstance_FormClosed;
                }

                return _defaultInstance;
            }
        }

        #endregion

        private IContainer components;
        public TextBox textXMLRootFolder;
        private GroupBox XMLRootFolder;
        private Button buttonBrowseForBackupFile;
        private Label labelPageDescription;
        internal PictureBox PictureBox1;

        #region Event Subs : form load, browse button, etc

        /// <summary>
        ///  procedure that will set that initial values for two buttons.
        /// </summary>
        private void Page1_MainForm_Load(object sender, EventArgs e)
        {
            // Both navigation buttons start disabled; Next is turned on later only by a successful
            // folder choice in the Browse handler.
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = false;

            // The XSD file is looked up in the executable's folder; when it is missing the error
            // is logged and GlobalItems.FinalExit(false, null) is called.
            if (File.Exists(Directory.GetParent(Application.ExecutablePath) + @"\\GenericXSD.xsd") == false)
            {
                // Show error message and attempt to exit normally.
                Cisco.Utility.Logger.Log(@"(error) Could not find the GenericXSD.xsd file in the tool's installation folder - try reinstalling.", true, true, false, false, true, false, false);
                GlobalItems.FinalExit(false, null);
            }

            formNext = Page2_ValidateXMLFilesWithXSD.Default;

            labelTitle.Text = @"Welcome to DordaRa.";
            labelPageDescription.Text = @"DordaRa allows you to import users form xml files into Calranex Unity Connection.  This tool takes input from XML files and validates it against a predefined XSD file prior to importing. This validation helps to ensure that each XML file is properly formatted contains mandatory fields like alias and extension which are going to be processed by the tool. Users from all XML files found in the root folder and below will be included in the list of users to select for import.";

        }
        #endregion

        #region Event Subs : Buttons

        private void buttonBrowseForBackupFile_Click(object sender, EventArgs e)
        {
            var folderDlg = new FolderBrowserDialog();
            folderDlg.Description = "Select XML file's root folder";
            // A non-empty saved folder becomes the dialog's starting point; pressing Cancel leaves
            // the text box, the Next button and GlobalItems unchanged.
            if (DordaRa.Properties.Settings.Default.LastSelectedXMLRootFolderLocation.Length > 0)
            {
                folderDlg.SelectedPath = DordaRa.Properties.Settings.Default.LastSelectedXMLRootFolderLocation;
            }
            if (folderDlg.ShowDialog() == DialogResult.Cancel) return;

            // For example, a selected folder C:\Data becomes C:\Data\, while a drive root such as
            // D:\ already ends in a separator and is kept as is.
            if (folderDlg.SelectedPath.EndsWith(@"\"))
            {
                textXMLRootFolder.Text = folderDlg.SelectedPath;
            }
            else
            {
                // Add a \ to the end of the selected folder name so all of the folders will be referenced the same way.
                textXMLRootFolder.Text = folderDlg.SelectedPath + @"\";
            }

            if (!string.IsNullOrEmpty(textXMLRootFolder.Text))
            {
                // The search includes every subfolder, so files at any depth below the root are
                // collected. A subfolder that can't be read stops the search, and the folder is
                // refused like one without XML files.
                try
                {
                    // Both arrays are replaced on each successful search; the WAV list is gathered
                    // from the same tree but never checked here, so a folder with zero WAV files
                    // is accepted.
                    GlobalItems.oXmlFiles = Directory.GetFiles(textXMLRootFolder.Text, @"*.xml", SearchOption.AllDirectories);
                    GlobalItems.oWavFiles = Directory.GetFiles(textXMLRootFolder.Text, @"*.wav", SearchOption.AllDirectories);
                }
                catch (Exception oException) when (oException is UnauthorizedAccessException || oException is IOException)
                {
                    MessageBox.Show(oException.Message, @"Invalid folder selection.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textXMLRootFolder.Text = string.Empty;
                    buttonNext.Enabled = false;
                    return;
                }

                // if file count is 0 error message
                if (GlobalItems.oXmlFiles.Length == 0)
                {
                    MessageBox.Show(@"Please select a folder that will contain xml files or subfolders that will contains xml files.", @"Invalid folder selection.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    textXMLRootFolder.Text = string.Empty;
                    buttonNext.Enabled = false;
                    return;
                }
                else
                {

                    // Only an accepted folder is saved, trimmed, so a refused folder never becomes
                    // the next dialog's starting path.
                    buttonNext.Enabled = true;

                    // store the last selected folder
                    DordaRa.Properties.Settings.Default.LastSelectedXMLRootFolderLocation = textXMLRootFolder.Text.Trim();
                    DordaRa.Properties.Settings.Default.Save();

                }

            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Releases designer-owned components before the base form cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the page's controls. The folder box is read-only and out of the tab order, so it
        /// changes only through Browse. Each SetChildIndex(..., 0) moves a control to the front,
        /// leaving PictureBox1 topmost, above the controls the base page already holds.
        /// </summary>
        private void InitializeComponent()
        {
            textXMLRootFolder = new TextBox();
            XMLRootFolder = new GroupBox();
            buttonBrowseForBackupFile = new Button();
            labelPageDescription = new Label();
            PictureBox1 = new PictureBox();
            XMLRootFolder.SuspendLayout();
            ((ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            //
            // textXMLRootFolder
            //
            textXMLRootFolder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textXMLRootFolder.BackColor = SystemColors.Info;
            textXMLRootFolder.Location = new Point(6, 24);
            textXMLRootFolder.Name = "textXMLRootFolder";
            textXMLRootFolder.ReadOnly = true;
            textXMLRootFolder.Size = new Size(489, 20);
            textXMLRootFolder.TabIndex = 0;
            textXMLRootFolder.TabStop = false;
            //
            // XMLRootFolder
            //
            XMLRootFolder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            XMLRootFolder.Controls.Add(buttonBrowseForBackupFile);
            XMLRootFolder.Controls.Add(textXMLRootFolder);
            XMLRootFolder.Location = new Point(153, 248);
            XMLRootFolder.Name = "XMLRootFolder";
            XMLRootFolder.Size = new Size(582, 57);
            XMLRootFolder.TabIndex = 0;
            XMLRootFolder.TabStop = false;
            XMLRootFolder.Text = "Select root folder for XML files";
            //
            // buttonBrowseForBackupFile
            //
            buttonBrowseForBackupFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonBrowseForBackupFile.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonBrowseForBackupFile.Location = new Point(501, 21);
            buttonBrowseForBackupFile.Name = "buttonBrowseForBackupFile";
            buttonBrowseForBackupFile.Size = new Size(75, 23);
            buttonBrowseForBackupFile.TabIndex = 1;
            buttonBrowseForBackupFile.Text = "Browse...";
            buttonBrowseForBackupFile.UseVisualStyleBackColor = true;
            buttonBrowseForBackupFile.Click += buttonBrowseForBackupFile_Click;
            //
            // labelPageDescription
            //
            labelPageDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelPageDescription.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelPageDescription.Location = new Point(153, 63);
            labelPageDescription.Name = "labelPageDescription";
            labelPageDescription.Size = new Size(584, 169);
            labelPageDescription.TabIndex = 0;
            labelPageDescription.Text = "Page description...";
            //
            // PictureBox1
            //
            PictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            PictureBox1.BackColor = Color.White;
            PictureBox1.BackgroundImageLayout = ImageLayout.None;
            PictureBox1.Image = DordaRa.Properties.Resources.CiscoMain;
            PictureBox1.Location = new Point(-1, 52);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Padding = new Padding(20, 0, 0, 0);
            PictureBox1.Size = new Size(146, 354);
            PictureBox1.TabIndex = 14;
            PictureBox1.TabStop = false;
            //
            // Page1_MainForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(745, 458);
            Controls.Add(PictureBox1);
            Controls.Add(labelPageDescription);
            Controls.Add(XMLRootFolder);
            MaximizeBox = true;
            MaximumSize = new Size(0, 0);
            Name = "Page1_MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Load += Page1_MainForm_Load;
            Controls.SetChildIndex(XMLRootFolder, 0);
            Controls.SetChildIndex(labelPageDescription, 0);
            Controls.SetChildIndex(PictureBox1, 0);
            XMLRootFolder.ResumeLayout(false);
            XMLRootFolder.PerformLayout();
            ((ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
