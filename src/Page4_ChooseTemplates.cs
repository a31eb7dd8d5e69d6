/*
 * Wizard page where the user picks a subscriber template, which the restore uses for new users
 * whose XML file names no template found in Connection. Every show or hide reloads the combo box
 * from the vw_subscribertemplate view, and GetSubscriberTemplateObjectId returns the object id of
 * the selected entry. A static default instance is shared through Default. Proceeding drops the
 * cached conflict-resolution page, so the next Default call rebuilds it with the current choice.
 */
using Cisco.Unity.Connection;


namespace DordaRa
{

    public class Page4_ChooseTemplates : FrmWizardPageBase
    {

        /// <summary>
        /// Set by the first constructor call or by Default. Cleared on close only when Default
        /// created the instance.
        /// </summary>
        private static Page4_ChooseTemplates _defaultInstance;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ComboBox comboTemplateNewSubscriber;
        private System.Windows.Forms.Label lblTemplateNewSubscriber;
        private System.Windows.Forms.Label labelPageDescription;

        public Page4_ChooseTemplates()
        {
            InitializeComponent();

            if (_defaultInstance == null)
            {
                _defaultInstance = this;
            }
        }
        public static Page4_ChooseTemplates Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page4_ChooseTemplates();
                    // Only instances built here get this handler; one registered by the
                    // constructor stays cached after it closes.
                    _defaultInstance.FormClosed += defaultInstance_FormClosed;
                }
                return _defaultInstance;
            }
        }

        private static void defaultInstance_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }

        private void Page4_ChooseTemplates_Load(object sender, System.EventArgs e)
        {
            labelPageDescription.Text = "This tool will use the template named in the XML file for the user if it is found in Connection and if not it will fall back on the selected template here when creating new users - It will be used to fill in information not included in the backup.  When restoring data from a XML file to the target Cisco Unity Connection installation many data items will not be represented in the backup and the template will be used to fill those in.";
            labelTitle.Text = "Select Template to Use";
            // Update the form navigation buttons..
            formNext = Page5_ConflictResolutionSubscriber.Default;
            formPrev = Page3_SelectUsersToImport.Default;
        }

        private void Page4_ChooseTemplates_VisibleChanged(object sender, System.EventArgs e)
        {
            // Fill in the templates available.
            GlobalItems.CurrentConnectionServer.DatabaseFunctions.FillComboBoxWithObjects(comboTemplateNewSubscriber, "vw_subscribertemplate", "displayname", "objectid", true, "", "");
        }

        public string GetSubscriberTemplateObjectId
        {
            get
            {
                return ConnectionOdbcDatabaseFunctions.GetIdFromCurrentComboBoxItem(comboTemplateNewSubscriber);
            }
        }

        public override bool bOKToProceed()
        {
            if (Page5_ConflictResolutionSubscriber._defaultInstance != null)
            {
                // Destroy so it will be re-initialized with the new data (templates, etc..)
                Page5_ConflictResolutionSubscriber._defaultInstance = null;
            }
            // Update the form navigation buttons..
            formNext = Page5_ConflictResolutionSubscriber.Default;
            // Returns true whatever the combo box holds, including no selection.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboTemplateNewSubscriber = new System.Windows.Forms.ComboBox();
            this.lblTemplateNewSubscriber = new System.Windows.Forms.Label();
            this.labelPageDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboTemplateNewSubscriber
            // 
            this.comboTemplateNewSubscriber.FormattingEnabled = true;
            this.comboTemplateNewSubscriber.Location = new System.Drawing.Point(322, 183);
            this.comboTemplateNewSubscriber.Name = "comboTemplateNewSubscriber";
            this.comboTemplateNewSubscriber.Size = new System.Drawing.Size(303, 21);
            this.comboTemplateNewSubscriber.TabIndex = 1;
            // 
            // lblTemplateNewSubscriber
            // 
            this.lblTemplateNewSubscriber.AutoSize = true;
            this.lblTemplateNewSubscriber.Location = new System.Drawing.Point(111, 186);
            this.lblTemplateNewSubscriber.Name = "lblTemplateNewSubscriber";
            this.lblTemplateNewSubscriber.Size = new System.Drawing.Size(205, 13);
            this.lblTemplateNewSubscriber.TabIndex = 0;
            this.lblTemplateNewSubscriber.Text = "Subscriber template for new user creation:";
            // 
            // labelPageDescription
            // 
            this.labelPageDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPageDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPageDescription.Location = new System.Drawing.Point(9, 65);
            this.labelPageDescription.Name = "labelPageDescription";
            this.labelPageDescription.Size = new System.Drawing.Size(713, 86);
            this.labelPageDescription.TabIndex = 0;
            this.labelPageDescription.Text = "Page description...";
            // 
            // Page4_ChooseTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 454);
            this.Controls.Add(this.labelPageDescription);
            this.Controls.Add(this.comboTemplateNewSubscriber);
            this.Controls.Add(this.lblTemplateNewSubscriber);
            this.MaximizeBox = true;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "Page4_ChooseTemplates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Choose User Templates";
            this.Load += new System.EventHandler(this.Page4_ChooseTemplates_Load);
            this.VisibleChanged += new System.EventHandler(this.Page4_ChooseTemplates_VisibleChanged);
            this.Controls.SetChildIndex(this.lblTemplateNewSubscriber, 0);
            this.Controls.SetChildIndex(this.comboTemplateNewSubscriber, 0);
            this.Controls.SetChildIndex(this.labelPageDescription, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
