using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Cisco.Unity.Connection;
using DordaRa.Properties;
using Cisco.Utility;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Data;

namespace DordaRa
{
    public class Page2_ValidateXMLFilesWithXSD : FrmWizardPageBase
    {

        /// <summary>
        /// Both tables are replaced on each validation run, so a reference held from an earlier run
        /// no longer sees new rows.
        /// </summary>
        public DataTable dtValidatedXMLFile = new DataTable();
        public DataTable dtInvalidatedXMLFile = new DataTable();
        /// <summary>
        /// This is 0 before each file and set to 1 by the validation handler on any error or
        /// warning.
        /// </summary>
        private int ErrorIndicator;

        #region ' Windows Form Designer generated code '

        public Page2_ValidateXMLFilesWithXSD()
        {
            InitializeComponent();
            // The first instance built becomes the shared default even when it is constructed
            // directly. The FormClosed reset is only attached in Default.
            if (_defaultInstance == null)
            {
                _defaultInstance = this;
            }
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer

        private IContainer components;

        private static Page2_ValidateXMLFilesWithXSD _defaultInstance;

        public static Page2_ValidateXMLFilesWithXSD Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page2_ValidateXMLFilesWithXSD();
                    _defaultInstance.FormClosed += defaultInstance_FormClosed;
                }

                return _defaultInstance;
            }
        }

        /// <summary>
        /// Clearing the reference on close makes Default build a new form instead of returning a
        /// closed one.
        /// </summary>
        private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }
        //WARNING: The following subroutine is required by the Windows Form Designer
        //It can be modified using the Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.groupBox1 = new GroupBox();
            this.checkDoNotGenerateValidationReport = new CheckBox();
            this.buttonValidateXMLFiles = new Button();
            this.textValidationLogOutput = new RichTextBox();
            this.progressBar1 = new ProgressBar();
            this.dgInvalideXMLFile = new DataGridView();
            this.dgValidatedXMLFile = new DataGridView();
            this.label1 = new Label();
            this.label2 = new Label();
            this.LabelValidatedFiles = new Label();
            this.LabelInvalidatedFiles = new Label();
            this.splitContainer1 = new SplitContainer();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.dgInvalideXMLFile).BeginInit();
            ((ISupportInitialize)this.dgValidatedXMLFile).BeginInit();
            ((ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            //groupBox1
            //
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.checkDoNotGenerateValidationReport);
            this.groupBox1.Controls.Add(this.buttonValidateXMLFiles);
            this.groupBox1.Location = new Point(4, 53);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(741, 43);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Validate all XML file with XSD";
            //
            //checkDoNotGenerateValidationReport
            //
            this.checkDoNotGenerateValidationReport.AutoSize = true;
            this.checkDoNotGenerateValidationReport.Location = new Point(10, 19);
            this.checkDoNotGenerateValidationReport.Name = "checkDoNotGenerateValidationReport";
            this.checkDoNotGenerateValidationReport.Size = new Size(201, 17);
            this.checkDoNotGenerateValidationReport.TabIndex = 1;
            this.checkDoNotGenerateValidationReport.Text = "Don't Generate Validation Report File";
            this.checkDoNotGenerateValidationReport.UseVisualStyleBackColor = true;
            //
            //buttonValidateXMLFiles
            //
            this.buttonValidateXMLFiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonValidateXMLFiles.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonValidateXMLFiles.Location = new Point(631, 10);
            this.buttonValidateXMLFiles.Name = "buttonValidateXMLFiles";
            this.buttonValidateXMLFiles.Size = new Size(101, 30);
            this.buttonValidateXMLFiles.TabIndex = 2;
            this.buttonValidateXMLFiles.Text = "Validate All XML";
            this.buttonValidateXMLFiles.UseVisualStyleBackColor = true;
            this.buttonValidateXMLFiles.Click += buttonValidateXMLFiles_Click;
            //
            //textValidationLogOutput
            //
            this.textValidationLogOutput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textValidationLogOutput.BackColor = Color.White;
            this.textValidationLogOutput.Location = new Point(3, 99);
            this.textValidationLogOutput.Name = "textValidationLogOutput";
            this.textValidationLogOutput.ReadOnly = true;
            this.textValidationLogOutput.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.textValidationLogOutput.Size = new Size(738, 133);
            this.textValidationLogOutput.TabIndex = 0;
            this.textValidationLogOutput.TabStop = false;
            this.textValidationLogOutput.Text = "";
            //
            //progressBar1
            //
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(2, 237);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(742, 14);
            this.progressBar1.TabIndex = 18;
            //
            //dgInvalideXMLFile
            //
            this.dgInvalideXMLFile.AllowUserToAddRows = false;
            this.dgInvalideXMLFile.AllowUserToDeleteRows = false;
            this.dgInvalideXMLFile.AllowUserToResizeColumns = false;
            this.dgInvalideXMLFile.AllowUserToResizeRows = false;
            this.dgInvalideXMLFile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgInvalideXMLFile.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgInvalideXMLFile.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgInvalideXMLFile.BackgroundColor = Color.White;
            this.dgInvalideXMLFile.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgInvalideXMLFile.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgInvalideXMLFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgInvalideXMLFile.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgInvalideXMLFile.ColumnHeadersVisible = false;
            this.dgInvalideXMLFile.Cursor = Cursors.Default;
            this.dgInvalideXMLFile.Location = new Point(0, 25);
            this.dgInvalideXMLFile.MultiSelect = false;
            this.dgInvalideXMLFile.Name = "dgInvalideXMLFile";
            this.dgInvalideXMLFile.ReadOnly = true;
            this.dgInvalideXMLFile.RowHeadersVisible = false;
            this.dgInvalideXMLFile.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgInvalideXMLFile.Size = new Size(373, 118);
            this.dgInvalideXMLFile.TabIndex = 0;
            this.dgInvalideXMLFile.TabStop = false;
            this.dgInvalideXMLFile.CellDoubleClick += dgInvalideXMLFile_CellDoubleClick;
            //
            //dgValidatedXMLFile
            //
            this.dgValidatedXMLFile.AllowUserToAddRows = false;
            this.dgValidatedXMLFile.AllowUserToDeleteRows = false;
            this.dgValidatedXMLFile.AllowUserToResizeColumns = false;
            this.dgValidatedXMLFile.AllowUserToResizeRows = false;
            this.dgValidatedXMLFile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgValidatedXMLFile.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgValidatedXMLFile.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgValidatedXMLFile.BackgroundColor = Color.White;
            this.dgValidatedXMLFile.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgValidatedXMLFile.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgValidatedXMLFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgValidatedXMLFile.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgValidatedXMLFile.ColumnHeadersVisible = false;
            this.dgValidatedXMLFile.Cursor = Cursors.Default;
            this.dgValidatedXMLFile.Location = new Point(4, 25);
            this.dgValidatedXMLFile.MultiSelect = false;
            this.dgValidatedXMLFile.Name = "dgValidatedXMLFile";
            this.dgValidatedXMLFile.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.ActiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgValidatedXMLFile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgValidatedXMLFile.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            this.dgValidatedXMLFile.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgValidatedXMLFile.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgValidatedXMLFile.Size = new Size(359, 118);
            this.dgValidatedXMLFile.TabIndex = 0;
            this.dgValidatedXMLFile.TabStop = false;
            this.dgValidatedXMLFile.CellDoubleClick += dgValidatedXMLFile_CellDoubleClick;
            //
            //label1
            //
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.Control;
            this.label1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label1.Location = new Point(11, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(177, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Validated XML File Names";
            //
            //label2
            //
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.BackColor = SystemColors.Control;
            this.label2.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label2.Location = new Point(3, 7);
            this.label2.Name = "label2";
            this.label2.Size = new Size(187, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Invalidated XML File Names";
            //
            //LabelValidatedFiles
            //
            this.LabelValidatedFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LabelValidatedFiles.AutoSize = true;
            this.LabelValidatedFiles.BackColor = SystemColors.Control;
            this.LabelValidatedFiles.Location = new Point(207, 9);
            this.LabelValidatedFiles.Name = "LabelValidatedFiles";
            this.LabelValidatedFiles.Size = new Size(74, 13);
            this.LabelValidatedFiles.TabIndex = 0;
            this.LabelValidatedFiles.Text = "Total Count: 0";
            //
            //LabelInvalidatedFiles
            //
            this.LabelInvalidatedFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LabelInvalidatedFiles.AutoSize = true;
            this.LabelInvalidatedFiles.BackColor = SystemColors.Control;
            this.LabelInvalidatedFiles.Location = new Point(210, 10);
            this.LabelInvalidatedFiles.Name = "LabelInvalidatedFiles";
            this.LabelInvalidatedFiles.Size = new Size(74, 13);
            this.LabelInvalidatedFiles.TabIndex = 0;
            this.LabelInvalidatedFiles.Text = "Total Count: 0";
            //
            //splitContainer1
            //
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(0, 250);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.LabelValidatedFiles);
            this.splitContainer1.Panel1.Controls.Add(this.dgValidatedXMLFile);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.LabelInvalidatedFiles);
            this.splitContainer1.Panel2.Controls.Add(this.dgInvalideXMLFile);
            this.splitContainer1.Size = new Size(747, 151);
            this.splitContainer1.SplitterDistance = 365;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            //
            //Page2_ValidateXMLFilesWithXSD
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(745, 458);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textValidationLogOutput);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = true;
            this.MaximumSize = new Size(0, 0);
            this.Name = "Page2_ValidateXMLFilesWithXSD";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Validate XML Files";
            this.Load += Page2_ValidateXMLFilesWithXSD_Load;
            this.VisibleChanged += Page2_ValidateXMLFilesWithXSD_VisibleChanged;
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.textValidationLogOutput, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.dgInvalideXMLFile).EndInit();
            ((ISupportInitialize)this.dgValidatedXMLFile).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private GroupBox groupBox1;
        private CheckBox checkDoNotGenerateValidationReport;
        private Button buttonValidateXMLFiles;
        private RichTextBox textValidationLogOutput;
        private ProgressBar progressBar1;
        private DataGridView dgInvalideXMLFile;
        private DataGridView dgValidatedXMLFile;
        private Label label1;
        private Label label2;
        private Label LabelValidatedFiles;
        private Label LabelInvalidatedFiles;
        private SplitContainer splitContainer1;

        #endregion

        #region ' Custom defined '
        /// <summary>
        /// A single FullFileName column. The double-click handlers read column 0 of these tables.
        /// </summary>
        private void InitializeDataTable(out DataTable pDataTable)
        {
            pDataTable = new DataTable();
            pDataTable.Clear();
            pDataTable.CaseSensitive = false;
            pDataTable.Columns.Add("FullFileName", typeof(string));
        }

        private DbFetchResult validateXMLFile(string oFile)
        {
            DbFetchResult oResult = new DbFetchResult()
            {
                Successful = true,
                ErrorDetails = "",
                SQLQuery = ""
            };
            string mDir = Directory.GetParent(Application.ExecutablePath).ToString().Trim(); 
            XmlTextReader objXmlReader = null;
            StreamReader oXSDread = null;
            XmlReader validator = null;
            try
            { 
              objXmlReader = new XmlTextReader(oFile);                                 
              // With no resolver, external entities and DTDs referenced by the file are not
              // fetched while reading it.
              objXmlReader.XmlResolver = null;
              // The schema is read again from the executable's directory for every file. A missing
              // schema file makes every file fail through the catch block.
              oXSDread = new StreamReader(mDir + @"\\GenericXSD.xsd");
              //create the schema validator object
              XmlSchema objSchema = XmlSchema.Read(oXSDread, new ValidationEventHandler(_xmlReaderSettings_ValidationEventHandler));

              // setup validation
              XmlReaderSettings settings = new XmlReaderSettings();
              settings.ValidationType = ValidationType.Schema;
              // add the header so that the validator knows which schema to use
              settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
              settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
              settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessIdentityConstraints;
              // Without this flag, warnings would never reach the handler, and files with only
              // warnings would count as validated.
              settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

              // add the schema to the reader
              settings.Schemas.Add(objSchema);

              // add the call back to collect the errors found 
              // during the validation process
              settings.ValidationEventHandler += _xmlReaderSettings_ValidationEventHandler;

              // create the validator object
              validator = XmlReader.Create(objXmlReader, settings);

              // the read method is required to force the validation
              // to occur.
              while (validator.Read())
              { }

              // Successful stays true even if the handler logged schema errors. The caller must
              // also check ErrorIndicator.
              return oResult;
            } catch (Exception ex)
            {
             
                // Only exceptions land here, such as malformed XML, an unreadable file or a
                // missing schema file.
                oResult.ErrorDetails = "(error) " + ex.Message;
                oResult.Successful = false;
                return oResult;
            }
            finally
            {
                // The file and the schema are closed whether or not the file is valid.
                if (validator != null) validator.Close();
                if (objXmlReader != null) objXmlReader.Close();
                if (oXSDread != null) oXSDread.Close();
            }
        }
      
        void _xmlReaderSettings_ValidationEventHandler(object sender, ValidationEventArgs e)
        { 
            // Warnings count as failures as well as errors. ReportValidationWarnings below makes
            // warnings reach this handler.
            if (e.Severity == XmlSeverityType.Error | e.Severity == XmlSeverityType.Warning)
            {
                Logger.Log("(error) " + e.Message, true, true);
                ErrorIndicator = 1;
            }
        }
        private void loadDataFromXMLFile()
        {
            progressBar1.Minimum = 0;
            // One progress step per file. An empty file list leaves the bar at 0 and adds no rows.
            progressBar1.Maximum = GlobalItems.oXmlFiles.Length;
            progressBar1.Value = 0;
            DbFetchResult fetchResult;
            foreach (var oFile in GlobalItems.oXmlFiles)
            {
                // Reset for each file so one file's schema errors do not mark the next file
                // invalid.
                ErrorIndicator = 0;
                Logger.Log("Directory Name: " + Path.GetDirectoryName(oFile), true, true);
                Logger.Log("    File Name: " + Path.GetFileName(oFile), true, true);
                fetchResult = validateXMLFile(oFile);
                if (!fetchResult.Successful)
                {
                    Logger.Log("Invalid XML file, skipping this file. Error: " + fetchResult.ErrorDetails, true, true);
                    var row = dtInvalidatedXMLFile.NewRow();
                    row["FullFileName"] = oFile;
                    dtInvalidatedXMLFile.Rows.Add(row);
                    progressBar1.Value = progressBar1.Value + 1;
                    continue;
                }
                else
                {
                    // Reached only when no exception was thrown. Schema errors and warnings go to
                    // the handler rather than throwing, so ErrorIndicator is the only thing that
                    // sends such a file to the invalid list.
                    if (ErrorIndicator == 1 & fetchResult.Successful)
                    {
                        var row = dtInvalidatedXMLFile.NewRow();
                        row["FullFileName"] = oFile;
                        dtInvalidatedXMLFile.Rows.Add(row);
                    }
                    else
                    {
                        var row = dtValidatedXMLFile.NewRow();
                        row["FullFileName"] = oFile;
                        dtValidatedXMLFile.Rows.Add(row);
                    }
                    // The bound keeps Value within Maximum, since a ProgressBar throws if Value
                    // exceeds Maximum.
                    if (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value = progressBar1.Value + 1;
                    }
                }
            }
        }
        #endregion

        private void buttonValidateXMLFiles_Click(object sender, EventArgs e)
        {
            progressBar1.Value = 0;
            checkDoNotGenerateValidationReport.Enabled = false;
            buttonValidateXMLFiles.Enabled = false;
            LabelInvalidatedFiles.Text = "Total Count: 0            ";
            LabelInvalidatedFiles.Refresh();
            LabelValidatedFiles.Text = "Total Count: 0          ";
            LabelValidatedFiles.Refresh();
            textValidationLogOutput.Text = string.Empty;
            // Navigation is disabled while validating. Both buttons are re-enabled at the end of
            // the click handler.
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = false;
            if (dgInvalideXMLFile.DataSource != null)
            {
                dgInvalideXMLFile.DataSource = null;
                dgInvalideXMLFile.Refresh();
            }
            if (dgValidatedXMLFile.DataSource != null)
            {
                dgValidatedXMLFile.DataSource = null;
                dgValidatedXMLFile.Refresh();
            }
            // Persisted so the page restores the same choice in its Load handler.
            if (checkDoNotGenerateValidationReport.Checked)
            {
                Settings.Default.DonotGenerateValidationReport = true;
            }
            else
            {
                Settings.Default.DonotGenerateValidationReport = false;
            }
            Settings.Default.Save();
            // Fresh tables on every run discard earlier results. The grids are bound to the new
            // tables only after loadDataFromXMLFile finishes.
            InitializeDataTable(out dtInvalidatedXMLFile);
            InitializeDataTable(out dtValidatedXMLFile);
            textValidationLogOutput.Text = string.Empty;
            // Attached before the header lines are logged, and after the text box has been
            // cleared.
            Logger.AttachRichTextEditControl(textValidationLogOutput);
            if (!checkDoNotGenerateValidationReport.Checked)
            {
                // A report file is started only when the checkbox is unchecked.
                Logger.StartLogging("ValidationReport", frmRemoteLogin.Default.txtServerName.Text);
            }
            Logger.Log("================================================================", false, false, true);
            Logger.Log("Running DordaRa version:" + System.Windows.Forms.Application.ProductVersion, false, false, true);
            Logger.Log("Remote Calranex Unity Connection version=" + GlobalItems.CurrentConnectionServer.UnityVersionString, false, false, true);
            Logger.Log("Remote Calranex Unity Connection server name=" + GlobalItems.CurrentConnectionServer.DatabaseServerName, false, false, true);
            Logger.Log("Remote Calranex Unity Connection login name=" + GlobalItems.CurrentConnectionServer.DatabaseLoginName, false, false, true);
            Logger.Log("================================================================", false, false, true);
            Logger.Log("Local time=" + System.DateTime.Now, false, false, true);
            Logger.Log("================================================================", false, false, true);
            Logger.Log("**Search for '(error)' or '(warning)' strings in the log for problems**", false, false, true);
            Logger.Log("**** Start validating XML files againts XSD ****", true, true);
            loadDataFromXMLFile();
            Logger.Log("**** Complete validating XML files Against XSD ***", true, true);
            dgInvalideXMLFile.DataSource = dtInvalidatedXMLFile;
            dgInvalideXMLFile.Columns[0].HeaderText = "";
            // The grid's row count matches the table's because AllowUserToAddRows is false, so no
            // blank new-row line is counted.
            LabelInvalidatedFiles.Text = "Total Count: " + dgInvalideXMLFile.Rows.Count;
            dgValidatedXMLFile.DataSource = dtValidatedXMLFile;
            dgValidatedXMLFile.Columns[0].HeaderText = "";
            LabelValidatedFiles.Text = "Total Count: " + dgValidatedXMLFile.Rows.Count;
            int itot = dtValidatedXMLFile.Rows.Count + dtInvalidatedXMLFile.Rows.Count;
            // Order matters. If every file failed, Next stays disabled even when a report was
            // written. With no files at all, both counts are 0 and a later branch enables Next.
            if (dtValidatedXMLFile.Rows.Count == 0 && dtInvalidatedXMLFile.Rows.Count > 0)
            {
                Logger.StopLogging();
                MessageBox.Show("No XML file pass validation process. Please select correct XML files.", "Validation Completed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                buttonNext.Enabled = false;
            }
            else if (!checkDoNotGenerateValidationReport.Checked)
            {
                // The name is taken before logging stops and is used afterwards to open the
                // report.
                string logFileName = Logger.CurrentLogFileName;
                Logger.StopLogging();
                if (Logger.ErrorCount >= 0 | Logger.WarningCount >= 0)
                {
                    if (MessageBox.Show(string.Format("Validation procces encountered {0} error(s) and {1} warning(s).Press 'yes' to view the log file now.", Logger.ErrorCount, Logger.WarningCount), "Validation Completed", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        GlobalItems.OpenDocument(logFileName);
                    }
                    // enable Next button
                    buttonNext.Enabled = true;
                }
            }
            else if (dtValidatedXMLFile.Rows.Count > 0 && dtInvalidatedXMLFile.Rows.Count > 0)
            {
                // For example, 2 valid and 1 invalid file shows "Out of 3 XML files,1 XML files
                // are failed".
                MessageBox.Show(string.Format("Out of {0} XML files,{1} XML files are failed in validation process", itot, dtInvalidatedXMLFile.Rows.Count), "Validation Completed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
                buttonNext.Enabled = true;
            }
            else
            {
                buttonNext.Enabled = true;
            }
            buttonPrevious.Enabled = true;
            checkDoNotGenerateValidationReport.Enabled = true;
            buttonValidateXMLFiles.Enabled = true;
        }
        private void Page2_ValidateXMLFilesWithXSD_Load(object sender, EventArgs e)
        {
            labelTitle.Text = "Validate Xml Files Against Xsd";
            formPrev = Page1_MainForm.Default;
            buttonNext.Enabled = false;
            buttonValidateXMLFiles.Text = "Start Validation";
            this.checkDoNotGenerateValidationReport.Checked = Settings.Default.DonotGenerateValidationReport;
        }

        /// <summary>
        /// Runs on both show and hide. It clears the results and disables Next, so validation must
        /// be run again after returning to this page.
        /// </summary>
        private void Page2_ValidateXMLFilesWithXSD_VisibleChanged(object sender, EventArgs e)
        {
            textValidationLogOutput.Text = string.Empty;
            if (dgInvalideXMLFile.DataSource != null)
            {
                dgInvalideXMLFile.DataSource = null;
                dgInvalideXMLFile.Refresh();
            }
            if (dgValidatedXMLFile.DataSource != null)
            {
                dgValidatedXMLFile.DataSource = null;
                dgValidatedXMLFile.Refresh();
            }
            LabelInvalidatedFiles.Text = "Total Count: 0";
            LabelValidatedFiles.Text = "Total Count: 0";
            progressBar1.Value = 0;
            buttonNext.Enabled = false;
        }

        public override bool bOKToProceed()
        {
            // The cached next page is dropped before Default is read, so a page left over from an
            // earlier pass is not reused.
            if (Page3_SelectUsersToImport._defaultInstance != null)
            {
                Page3_SelectUsersToImport._defaultInstance = null;
            }
            formNext = Page3_SelectUsersToImport.Default;
            return true;
        }

        private void dgInvalideXMLFile_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The grid row index is used directly as the table row index. This relies on rows
            // being shown in table order.
            string sFileToOpen = dtInvalidatedXMLFile.Rows[e.RowIndex][0].ToString();
            if (MessageBox.Show("Would you like to open it.", "Have to open xml file?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The path is quoted so a path containing spaces reaches notepad as one argument.
                Process.Start("notepad.exe", "\"" + sFileToOpen.Trim() + "\"");
            }
        }
        private void dgValidatedXMLFile_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            string sFileToOpen = dtValidatedXMLFile.Rows[e.RowIndex][0].ToString();
            if (MessageBox.Show("Would you like to open it.", "Have to open xml file?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Process.Start("notepad.exe", "\"" + sFileToOpen.Trim() + "\"");
            }
        }
    }
}
