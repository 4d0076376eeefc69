/*
 * A licence dialog whose only state is the checkbox, read from the stored setting when the form is
 * built and written back whenever it closes.
 */
using System;
using System.Windows.Forms;

namespace TELTETEC
{
    /// <summary>
    /// Shows the licence terms of the setup program. frmMenu shows it at start until
    /// "Do not show this again" is ticked (stored as "frmLicense_chkDoNotShowAgain1").
    /// </summary>
    public class frmLicense : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.TextBox txtLicense;
        private System.Windows.Forms.CheckBox chkDoNotShowAgain1;
        private System.Windows.Forms.Button btnAccept;

        public frmLicense()
        {
            InitializeComponent();
            // Only the exact stored text "true" ticks the box; a missing value falls back to
            // "false".
            chkDoNotShowAgain1.Checked = SetupUtils.GetRegValue<string>("frmLicense_chkDoNotShowAgain1", "false") == "true";
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // btnAccept also carries DialogResult OK, so the dialog returns OK.
            this.Close();
        }

        private void frmLicense_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saved in FormClosing rather than on Accept, so closing through the title bar also
            // keeps the choice.
            SetupUtils.SetRegValue("frmLicense_chkDoNotShowAgain1", chkDoNotShowAgain1.Checked ? "true" : "false");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.txtLicense = new System.Windows.Forms.TextBox();
            this.chkDoNotShowAgain1 = new System.Windows.Forms.CheckBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Licence agreement";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.DarkGray;
            this.lblLine.Location = new System.Drawing.Point(0, 45);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(540, 1);
            this.lblLine.TabIndex = 1;
            // 
            // txtLicense
            // 
            this.txtLicense.BackColor = System.Drawing.Color.White;
            this.txtLicense.Location = new System.Drawing.Point(20, 60);
            this.txtLicense.Multiline = true;
            this.txtLicense.Name = "txtLicense";
            this.txtLicense.ReadOnly = true;
            this.txtLicense.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLicense.Size = new System.Drawing.Size(500, 260);
            this.txtLicense.TabIndex = 2;
            this.txtLicense.TabStop = false;
            this.txtLicense.Text = "LICENCE AGREEMENT FOR THE WEBSITE SETUP PROGRAM\r\n\r\n" +
    "Please read these terms before you use this setup program. By using it you accept them.\r\n\r\n" +
    "1. Use. You may use this setup program to install, restore, download and update websites " +
    "that you own or are entitled to administer.\r\n\r\n" +
    "2. Copies. You may copy the setup program for your own use and for backup. You may not sell it " +
    "or distribute changed copies of it.\r\n\r\n" +
    "3. Website software. The website software that this program installs is covered by its own " +
    "licence terms. Installing it does not grant you a licence to it.\r\n\r\n" +
    "4. Information sent. The program contacts the installation service to look for a newer version, " +
    "to fetch website templates and install scripts, and to send the registration details you enter " +
    "together with a short description of this computer's operating system.\r\n\r\n" +
    "5. No warranty. The setup program is provided \"as is\", without warranty of any kind. Back up " +
    "your websites and databases before you restore or update them.\r\n\r\n" +
    "6. Limitation of liability. To the extent the law allows, the authors are not liable for any " +
    "loss of data, profits or business arising from the use of this program.\r\n\r\n" +
    "7. End. These terms end if you do not comply with them; you must then stop using the program " +
    "and delete all copies of it.";
            // 
            // chkDoNotShowAgain1
            // 
            this.chkDoNotShowAgain1.AutoSize = true;
            this.chkDoNotShowAgain1.Location = new System.Drawing.Point(20, 340);
            this.chkDoNotShowAgain1.Name = "chkDoNotShowAgain1";
            this.chkDoNotShowAgain1.Size = new System.Drawing.Size(160, 17);
            this.chkDoNotShowAgain1.TabIndex = 3;
            this.chkDoNotShowAgain1.Text = "Do not show this again";
            this.chkDoNotShowAgain1.UseVisualStyleBackColor = true;
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(400, 330);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(120, 40);
            this.btnAccept.TabIndex = 4;
            this.btnAccept.Text = "I accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // frmLicense
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(540, 385);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.chkDoNotShowAgain1);
            this.Controls.Add(this.txtLicense);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Licence agreement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLicense_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
