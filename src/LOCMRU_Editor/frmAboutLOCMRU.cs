namespace LOCMRU_Editor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmAboutLOCMRU : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.Label lblAboutCompany;
        internal System.Windows.Forms.Label lblAboutCopyRight;
        internal System.Windows.Forms.Label lblAboutVersion;
        /// <summary>
        /// No text is assigned to this label here; the paint handler frames its bounds.
        /// </summary>
        internal System.Windows.Forms.Label lblAboutLicense;
        private System.Windows.Forms.Button btnClose;
        internal System.Windows.Forms.PictureBox pboxIcon;

        public frmAboutLOCMRU()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
          // Releases nothing of its own and defers entirely to the base form.
          base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAboutLOCMRU));
            this.lblAboutCompany = new System.Windows.Forms.Label();
            this.lblAboutCopyRight = new System.Windows.Forms.Label();
            this.lblAboutVersion = new System.Windows.Forms.Label();
            this.pboxIcon = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblAboutLicense = new System.Windows.Forms.Label();
            // 
            // lblAboutCompany
            // 
            this.lblAboutCompany.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblAboutCompany.ForeColor = System.Drawing.Color.Blue;
            this.lblAboutCompany.Location = new System.Drawing.Point(4, 100);
            this.lblAboutCompany.Size = new System.Drawing.Size(232, 20);
            this.lblAboutCompany.Text = "EvraDor";
            this.lblAboutCompany.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblAboutCopyRight
            // 
            this.lblAboutCopyRight.Location = new System.Drawing.Point(4, 76);
            this.lblAboutCopyRight.Size = new System.Drawing.Size(232, 20);
            this.lblAboutCopyRight.Text = "Copyright © 2004";
            this.lblAboutCopyRight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblAboutVersion
            // 
            this.lblAboutVersion.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblAboutVersion.Location = new System.Drawing.Point(4, 50);
            this.lblAboutVersion.Size = new System.Drawing.Size(232, 20);
            this.lblAboutVersion.Text = "LOCMRU Editor ® v1.2.4";
            this.lblAboutVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pboxIcon
            // 
            this.pboxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pboxIcon.Image")));
            this.pboxIcon.Location = new System.Drawing.Point(8, 8);
            this.pboxIcon.Size = new System.Drawing.Size(32, 32);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(84, 260);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblAboutLicense
            // 
            this.lblAboutLicense.Location = new System.Drawing.Point(4, 124);
            this.lblAboutLicense.Size = new System.Drawing.Size(232, 116);
            this.lblAboutLicense.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmAboutLOCMRU
            // 
            this.ClientSize = new System.Drawing.Size(240, 295);
            this.Controls.Add(this.lblAboutLicense);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblAboutCompany);
            this.Controls.Add(this.lblAboutCopyRight);
            this.Controls.Add(this.lblAboutVersion);
            this.Controls.Add(this.pboxIcon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(19, 79);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "LOCMRU - About";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAboutLOCMRU_Paint);

        }
        #endregion

        #region Form Events
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Close form
            this.Close();
        }

        /// <summary>
        /// Runs on every repaint, so the border is restored whenever the form is uncovered or
        /// invalidated.
        /// </summary>
        private void frmAboutLOCMRU_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draw rectangle
            Graphics ObjGraphics = this.CreateGraphics();
            // The frame sits one pixel outside the label on each side: with the label at (4,124)
            // sized 232x116, the rectangle starts at (3,123) and spans 234x118. CreateGraphics
            // hands back a new Graphics that this method owns, hence the Dispose after drawing.
            ObjGraphics.DrawRectangle(Pens.Black, lblAboutLicense.Left - 1, lblAboutLicense.Top - 1,
                lblAboutLicense.Width + 2, lblAboutLicense.Height + 2);

            // Dispose
            ObjGraphics.Dispose();
        }
        #endregion
    }
}
