/*
 * Serves as the base form for the wizard pages, with a button bar along the bottom and a gradient
 * title banner next to a logo at the top. Prev and Next show the linked page at this form's
 * position and size, then hide this one. Next first asks the virtual bOKToProceed hook, so a page
 * can keep the user on it. Exit and closing the form both end the process through
 * GlobalItems.FinalExit. The resize handler lays out the bar, logo and banner and rebuilds the
 * gradient brush that the banner's Paint handler and Dispose also use.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace DordaRa
{
    /// <summary>
    /// Base form for the wizard pages, holding the shared navigation buttons and the title banner.
    /// </summary>
    public class FrmWizardPageBase : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FrmWizardPageBase()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Painting in WM_PAINT to an off-screen buffer keeps the gradient banner from
            // flickering when it is redrawn.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// The code that builds the wizard must assign the neighbouring pages before Prev or Next
        /// is clicked.
        /// </summary>
        internal Form formNext;
        internal Form formPrev;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        internal Panel panelSharedButtons;

        internal Button buttonPrevious;
        internal Button buttonNext;


        internal Button buttonHelp;
        internal Button buttonExit;



        /// <summary>
        /// Go to the previous page
        /// </summary>
        /// <param name="sender">form control passing the event</param>
        /// <param name="e">Event reference</param>
        internal void buttonPrevious_Click(object sender, EventArgs e)
        {
            // The previous page is shown and given this form's bounds, so the page switch leaves
            // the window in the same place.
            formPrev.Show();
            formPrev.Left = this.Left;
            formPrev.Top = this.Top;
            formPrev.Width = this.Width;
            formPrev.Height = this.Height;
            this.Hide();
        }
        /// <summary>
        /// Go to the next page
        /// </summary>
        /// <param name="sender">form control passing the event</param>
        /// <param name="e">Event reference</param>
        public void buttonNext_Click(object sender, EventArgs e)
        {
            // A false result leaves this page visible and the next page untouched.
            if (!bOKToProceed())
            {
                return;
            }
            formNext.Show();
            formNext.Top = this.Top;
            formNext.Left = this.Left;
            formNext.Width = this.Width;
            formNext.Height = this.Height;
            this.Hide();
        }
        /// <summary>
        /// Exit the program
        /// </summary>
        /// <param name="sender">form control passing the event</param>
        /// <param name="e">Event reference</param>
        public void buttonExit_Click(object sender, EventArgs e)
        {
            // Passing true makes FinalExit ask the user first; answering No returns here and the
            // wizard stays open.
            GlobalItems.FinalExit(true);
        }
        /// <summary>
        /// Opens the help file
        /// </summary>
        /// <param name="sender">form control passing the event</param>
        /// <param name="e">Event reference</param>        
        public void buttonHelp_Click(object sender, EventArgs e)
        {
            GlobalItems.OpenHelpFile();
        }

        /// <summary>
        /// Subclasses override this to check their inputs; the base page never blocks Next.
        /// </summary>
        public virtual bool bOKToProceed()
        {
            return true;
        }

        /// <summary>
        /// The rectangle and brush start at 1x1 and get the form's real size on the first resize.
        /// </summary>
        private Rectangle _baseRectangle = new Rectangle(0, 0, 1, 1);
        private Brush _gradientBrush = new LinearGradientBrush(new Rectangle(0, 0, 1, 1), Color.DodgerBlue, Color.White, LinearGradientMode.Horizontal);

        private Panel panelGradient;
        internal Label labelTitle;
        internal PictureBox pictureCalranexLogo;

        /// <summary>
        /// Unplug the loggers and clean up the database connections on close.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void frmWizardPageBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Passing false skips the prompt, because the user has already chosen to close;
            // FinalExit then stops logging, closes the database and ends the process.
            GlobalItems.FinalExit(false);
        }
        /// <summary>
        /// Reapply the panel sizes/backgounds and locations on resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void frmWizardPageBase_Resize(object sender, EventArgs e)
        {
            // The bar starts 2 px left of the client area and is 5 px wider than it, so both of
            // its edges fall outside the view. With the 456 px client height it is placed at 456 -
            // 56 + 4 = 404.
            panelSharedButtons.Left = -2;
            panelSharedButtons.Width = ClientSize.Width + 5;
            panelSharedButtons.Height = 56;
            panelSharedButtons.Top = ClientSize.Height - panelSharedButtons.Height + 4;

            pictureCalranexLogo.Top = 0;
            // This uses the outer form width: 751 - 92 - 9 = 650.
            pictureCalranexLogo.Left = this.Size.Width - pictureCalranexLogo.Size.Width - 9;
            pictureCalranexLogo.Height = 52;


            panelGradient.Top = 0;
            panelGradient.Left = 0;
            // The banner ends where the logo begins, at 650 px for the fixed form width.
            panelGradient.Width = this.Size.Width - pictureCalranexLogo.Size.Width - 9;
            panelGradient.Height = 52;

            // Invalidate only queues a repaint, so the Paint handler runs later and uses the brush
            // built below.
            panelGradient.Invalidate();

            // The gradient spans the whole form, about 750 px, so the 650 px banner shows only the
            // blue end of the fade.
            _baseRectangle.Width = Width - 1;
            _baseRectangle.Height = Height - 1;
            // Each resize creates a new brush; the previous one is disposed.
            if (_gradientBrush != null)
                _gradientBrush.Dispose();
            _gradientBrush = new LinearGradientBrush(_baseRectangle, Color.DodgerBlue, Color.White, LinearGradientMode.Horizontal);

        }

        /// <summary>
        /// Paint the panel with the gradient brush in the background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelGradient_Paint(object sender, PaintEventArgs e)
        {
            // The banner panel sits at 0,0, so the form-sized rectangle lines up with the panel's
            // own coordinates.
            e.Graphics.FillRectangle(_gradientBrush, _baseRectangle);

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure base.Dispose still runs if disposing the components or
            // the brush throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                // The form owns the brush, so it is freed only on explicit disposal and not during
                // finalization.
                if (disposing && _gradientBrush != null)
                {
                    _gradientBrush.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWizardPageBase));
            this.panelSharedButtons = new System.Windows.Forms.Panel();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.panelGradient = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.pictureCalranexLogo = new System.Windows.Forms.PictureBox();
            this.panelSharedButtons.SuspendLayout();
            this.panelGradient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCalranexLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSharedButtons
            // 
            this.panelSharedButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSharedButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSharedButtons.Controls.Add(this.buttonPrevious);
            this.panelSharedButtons.Controls.Add(this.buttonNext);
            this.panelSharedButtons.Controls.Add(this.buttonHelp);
            this.panelSharedButtons.Controls.Add(this.buttonExit);
            this.panelSharedButtons.Location = new System.Drawing.Point(-1, 407);
            this.panelSharedButtons.Name = "panelSharedButtons";
            this.panelSharedButtons.Size = new System.Drawing.Size(743, 56);
            this.panelSharedButtons.TabIndex = 4;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonPrevious.Image = global::DordaRa.Properties.Resources.left_2_arrow_24;
            this.buttonPrevious.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonPrevious.Location = new System.Drawing.Point(265, 10);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(101, 30);
            this.buttonPrevious.TabIndex = 1;
            this.buttonPrevious.Text = " &Prev";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonNext.Image = global::DordaRa.Properties.Resources.arrow_24;
            this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonNext.Location = new System.Drawing.Point(372, 10);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(101, 30);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "&Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Image = global::DordaRa.Properties.Resources.help_24;
            this.buttonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonHelp.Location = new System.Drawing.Point(12, 10);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(101, 30);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Image = global::DordaRa.Properties.Resources.door_back_24;
            this.buttonExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonExit.Location = new System.Drawing.Point(628, 10);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(101, 30);
            this.buttonExit.TabIndex = 3;
            this.buttonExit.Text = "E&xit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // panelGradient
            // 
            this.panelGradient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelGradient.BackColor = System.Drawing.Color.Transparent;
            this.panelGradient.Controls.Add(this.labelTitle);
            this.panelGradient.Location = new System.Drawing.Point(-1, 0);
            this.panelGradient.Name = "panelGradient";
            this.panelGradient.Size = new System.Drawing.Size(658, 52);
            this.panelGradient.TabIndex = 0;
            this.panelGradient.Paint += new System.Windows.Forms.PaintEventHandler(this.panelGradient_Paint);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(13, 9);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(72, 24);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Label1";
            // 
            // pictureCalranexLogo
            // 
            this.pictureCalranexLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureCalranexLogo.Image = global::DordaRa.Properties.Resources.Cisco_Logo;
            this.pictureCalranexLogo.Location = new System.Drawing.Point(653, 0);
            this.pictureCalranexLogo.Name = "pictureCalranexLogo";
            this.pictureCalranexLogo.Size = new System.Drawing.Size(92, 52);
            this.pictureCalranexLogo.TabIndex = 7;
            this.pictureCalranexLogo.TabStop = false;
            this.pictureCalranexLogo.Tag = "";
            // 
            // FrmWizardPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(743, 456);
            this.Controls.Add(this.pictureCalranexLogo);
            this.Controls.Add(this.panelGradient);
            this.Controls.Add(this.panelSharedButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(751, 490);
            this.MinimumSize = new System.Drawing.Size(751, 490);
            this.Name = "FrmWizardPageBase";
            this.Text = "DordaRa";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWizardPageBase_FormClosed);
            this.Resize += new System.EventHandler(this.frmWizardPageBase_Resize);
            this.panelSharedButtons.ResumeLayout(false);
            this.panelGradient.ResumeLayout(false);
            this.panelGradient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCalranexLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
