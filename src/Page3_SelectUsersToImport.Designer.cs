namespace DordaRa
{
    partial class Page3_SelectUsersToImport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridUsersFromXMLFiles = new CustomDataGridView();
            this.checkSelectAll = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblRowsInGrid = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelmessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridUsersFromXMLFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridUsersFromXMLFiles
            // 
            this.dataGridUsersFromXMLFiles.AllowUserToAddRows = false;
            this.dataGridUsersFromXMLFiles.AllowUserToDeleteRows = false;
            this.dataGridUsersFromXMLFiles.AllowUserToResizeColumns = false;
            this.dataGridUsersFromXMLFiles.AllowUserToResizeRows = false;
            this.dataGridUsersFromXMLFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridUsersFromXMLFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridUsersFromXMLFiles.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridUsersFromXMLFiles.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridUsersFromXMLFiles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridUsersFromXMLFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridUsersFromXMLFiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataGridUsersFromXMLFiles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridUsersFromXMLFiles.Location = new System.Drawing.Point(3, 71);
            this.dataGridUsersFromXMLFiles.MultiSelect = false;
            this.dataGridUsersFromXMLFiles.Name = "dataGridUsersFromXMLFiles";
            this.dataGridUsersFromXMLFiles.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridUsersFromXMLFiles.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridUsersFromXMLFiles.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridUsersFromXMLFiles.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridUsersFromXMLFiles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridUsersFromXMLFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridUsersFromXMLFiles.ShowEditingIcon = false;
            this.dataGridUsersFromXMLFiles.Size = new System.Drawing.Size(732, 311);
            this.dataGridUsersFromXMLFiles.StandardTab = true;
            this.dataGridUsersFromXMLFiles.TabIndex = 2;
            this.dataGridUsersFromXMLFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridUsersFromXMLFiles_CellClick);
            this.dataGridUsersFromXMLFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridUsersFromXMLFiles_CellDoubleClick);
            this.dataGridUsersFromXMLFiles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridUsersFromXMLFiles_CellFormatting);
            // 
            // checkSelectAll
            // 
            this.checkSelectAll.AutoSize = true;
            this.checkSelectAll.Location = new System.Drawing.Point(364, 221);
            this.checkSelectAll.Name = "checkSelectAll";
            this.checkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.checkSelectAll.TabIndex = 1;
            this.checkSelectAll.UseVisualStyleBackColor = true;
            this.checkSelectAll.Visible = false;
            this.checkSelectAll.Click += new System.EventHandler(this.checkSelectAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(531, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Records from XML Files. Select subscribers to import into Calranex Unity Connection.";
            // 
            // lblRowsInGrid
            // 
            this.lblRowsInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRowsInGrid.AutoSize = true;
            this.lblRowsInGrid.Location = new System.Drawing.Point(0, 388);
            this.lblRowsInGrid.Name = "lblRowsInGrid";
            this.lblRowsInGrid.Size = new System.Drawing.Size(77, 13);
            this.lblRowsInGrid.TabIndex = 0;
            this.lblRowsInGrid.Text = "Rows in grid: 0";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(583, 388);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 13);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // labelmessage
            // 
            this.labelmessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmessage.AutoSize = true;
            this.labelmessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelmessage.Location = new System.Drawing.Point(603, 388);
            this.labelmessage.Name = "labelmessage";
            this.labelmessage.Size = new System.Drawing.Size(127, 13);
            this.labelmessage.TabIndex = 9;
            this.labelmessage.Text = "Resolve conflcit manually";
            this.labelmessage.Visible = false;
            // 
            // Page3_SelectUsersToImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 452);
            this.Controls.Add(this.labelmessage);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblRowsInGrid);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkSelectAll);
            this.Controls.Add(this.dataGridUsersFromXMLFiles);
            this.MaximizeBox = true;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "Page3_SelectUsersToImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Users To Import On Calranex unity Connection";
            this.Load += new System.EventHandler(this.Page3_SelectUsersToImport_Load);
            this.Controls.SetChildIndex(this.dataGridUsersFromXMLFiles, 0);
            this.Controls.SetChildIndex(this.checkSelectAll, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lblRowsInGrid, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.labelmessage, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridUsersFromXMLFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox checkSelectAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblRowsInGrid;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelmessage;
    }
}
