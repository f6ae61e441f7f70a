/*
 * Provides a modal dialog for editing one text item of at most 255 characters. Load wires OK and
 * Cancel to dialog results, focuses the text box and selects its whole text. Focus changes on the
 * text box switch the soft input panel on and off, and a paint handler draws a rule under the
 * heading. Code in the same assembly can read and write the internal text box.
 */
namespace LOCMRU_Editor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Microsoft.WindowsCE.Forms;

    public class frmEditLOCMRU : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.Label lblEditItem;
        /// <summary>
        /// Soft input panel, enabled only while the text box holds focus.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel sipEditLOCMRU;
        /// <summary>
        /// Internal, so code in the same assembly can preload the item before showing the dialog
        /// and read the edited text after it closes.
        /// </summary>
        internal System.Windows.Forms.TextBox txtEditItem;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.MainMenu mnuEditLOCMRU;

        public frmEditLOCMRU()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            // Adds no cleanup of its own; the base form handles disposal.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuEditLOCMRU = new System.Windows.Forms.MainMenu();
            this.lblEditItem = new System.Windows.Forms.Label();
            this.txtEditItem = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.sipEditLOCMRU = new Microsoft.WindowsCE.Forms.InputPanel();
            // 
            // lblEditItem
            // 
            this.lblEditItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblEditItem.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblEditItem.Location = new System.Drawing.Point(0, 5);
            this.lblEditItem.Size = new System.Drawing.Size(246, 18);
            this.lblEditItem.Text = "  Edit Item";
            // 
            // txtEditItem
            // 
            this.txtEditItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtEditItem.Location = new System.Drawing.Point(4, 30);
            this.txtEditItem.MaxLength = 255;
            this.txtEditItem.Size = new System.Drawing.Size(232, 21);
            this.txtEditItem.Text = "";
            this.txtEditItem.LostFocus += new System.EventHandler(this.txtEditItem_LostFocus);
            this.txtEditItem.GotFocus += new System.EventHandler(this.txtEditItem_GotFocus);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(162, 60);
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(162, 84);
            this.btnCancel.Text = "Cancel";
            // 
            // frmEditLOCMRU
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.ClientSize = new System.Drawing.Size(238, 268);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtEditItem);
            this.Controls.Add(this.lblEditItem);
            this.Menu = this.mnuEditLOCMRU;
            this.Load += new System.EventHandler(this.frmEditLOCMRU_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmEditLOCMRU_Paint);

        }
        #endregion

        #region Form Event Handlers
        private void frmEditLOCMRU_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draw line
            Graphics ObjGraphics = this.CreateGraphics();
            // The line runs the full form width at the label's bottom edge: the label at y=5 with
            // height 18 gives a line at y=23.
            ObjGraphics.DrawLine(Pens.Black, 0, lblEditItem.Bottom, 
                this.Width, lblEditItem.Bottom);

            // Dispose
            ObjGraphics.Dispose();
        }

        private void frmEditLOCMRU_Load(object sender, System.EventArgs e)
        {
            // Set the dialog results
            btnOK.DialogResult = DialogResult.OK;
            // With DialogResult set, clicking either button closes the dialog and makes ShowDialog
            // return OK or Cancel, with no click handlers needed.
            btnCancel.DialogResult = DialogResult.Cancel;
            
            // Set focus
            txtEditItem.Focus();

            // Select full item length
            txtEditItem.SelectionStart = 0;
            // Selecting the whole preloaded text means the first keystroke replaces it instead of
            // appending.
            txtEditItem.SelectionLength = txtEditItem.Text.Length;
        }
        
        /// <summary>
        /// Brings up the input panel so text can be typed on a device without a keyboard.
        /// </summary>
        private void txtEditItem_GotFocus(object sender, System.EventArgs e)
        {
            // Enable SIP
            sipEditLOCMRU.Enabled = true;
        }

        /// <summary>
        /// Hides the input panel again when focus moves to the buttons or away from the dialog.
        /// </summary>
        private void txtEditItem_LostFocus(object sender, System.EventArgs e)
        {
            // Disable SIP
            sipEditLOCMRU.Enabled = false;
        }
        #endregion
    }
}
