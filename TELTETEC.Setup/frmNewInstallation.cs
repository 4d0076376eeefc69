/*
 * Lets the user pick one of three sources for a website archive, gets a file path for it, passes
 * that path to frmMenu.InstallSiteFile and then closes. The local option uses the open-file
 * dialog. The other two options open frmDownloadFile and use its FilePath. A downloaded file is
 * deleted after the install call, but a local file is left in place. Cancelling either inner
 * dialog returns to this wizard without closing it, so the user can choose again.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TELTETEC
{
    /// <summary>
    /// The "Install website" wizard: an empty website or a website with sample content from the
    /// installation service (frmDownloadFile modes 2 and 3), or a website archive on this computer.
    /// The chosen archive is installed as a new installation by frmMenu.InstallSiteFile.
    /// </summary>
    public class frmNewInstallation : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbEmpty;
        private System.Windows.Forms.RadioButton rbSample;
        private System.Windows.Forms.RadioButton rbLocal;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog dlgOpen;

        public frmNewInstallation()
        {
            InitializeComponent();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            string path;
            // Set only on the download path, so the delete below never touches a file the user
            // picked.
            bool downloaded = false;
            if (rbLocal.Checked)
            {
                if (dlgOpen.ShowDialog(this) != DialogResult.OK)
                    return;
                path = dlgOpen.FileName;
            }
            else
            {
                // The local case was handled above, so here the choice is rbEmpty (mode 2) or
                // rbSample (mode 3). rbEmpty starts checked.
                frmDownloadFile f = new frmDownloadFile(rbEmpty.Checked ? 2 : 3);
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
                path = f.FilePath;
                downloaded = true;
            }
            // An exception thrown here propagates and skips both the delete and Close.
            frmMenu.InstallSiteFile(path, this, true);
            if (downloaded)
            {
                // Failures while deleting are ignored, so the form still closes.
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
            }
            this.Close();
        }

        /// <summary>
        /// btnCancel also carries DialogResult.Cancel and is the form's CancelButton, so Escape
        /// ends up here too.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.label2 = new System.Windows.Forms.Label();
            this.rbEmpty = new System.Windows.Forms.RadioButton();
            this.rbSample = new System.Windows.Forms.RadioButton();
            this.rbLocal = new System.Windows.Forms.RadioButton();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Install website";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.DarkGray;
            this.lblLine.Location = new System.Drawing.Point(0, 45);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(460, 1);
            this.lblLine.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(420, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "What do you want to install?";
            // 
            // rbEmpty
            // 
            this.rbEmpty.Checked = true;
            this.rbEmpty.Location = new System.Drawing.Point(30, 88);
            this.rbEmpty.Name = "rbEmpty";
            this.rbEmpty.Size = new System.Drawing.Size(400, 22);
            this.rbEmpty.TabIndex = 3;
            this.rbEmpty.TabStop = true;
            this.rbEmpty.Text = "An empty website";
            this.rbEmpty.UseVisualStyleBackColor = true;
            // 
            // rbSample
            // 
            this.rbSample.Location = new System.Drawing.Point(30, 114);
            this.rbSample.Name = "rbSample";
            this.rbSample.Size = new System.Drawing.Size(400, 22);
            this.rbSample.TabIndex = 4;
            this.rbSample.Text = "A website with sample content and functionality";
            this.rbSample.UseVisualStyleBackColor = true;
            // 
            // rbLocal
            // 
            this.rbLocal.Location = new System.Drawing.Point(30, 140);
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Size = new System.Drawing.Size(400, 22);
            this.rbLocal.TabIndex = 5;
            this.rbLocal.Text = "A website archive file on this computer (*.site)";
            this.rbLocal.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(190, 180);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(120, 40);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(320, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dlgOpen
            // 
            this.dlgOpen.Filter = "Website archive file (*.site)|*.site|All files (*.*)|*.*";
            this.dlgOpen.Title = "Locate the website archive file:";
            // 
            // frmNewInstallation
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 240);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.rbLocal);
            this.Controls.Add(this.rbSample);
            this.Controls.Add(this.rbEmpty);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewInstallation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Install website";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
