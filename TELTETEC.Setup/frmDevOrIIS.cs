/*
 * Asks for a website folder and whether to run on the development server or IIS. FolderPath gets
 * the trimmed folder and UseWebDev the choice, both only when OK succeeds. OK refuses an empty or
 * whitespace-only folder with a warning and keeps the dialog open; otherwise it creates the folder
 * if missing and closes with DialogResult.OK. Cancel or Esc leaves both fields unset.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TELTETEC
{
    /// <summary>
    /// Asks where a website archive goes and whether it runs on the development server (files
    /// installed here) or on IIS (archive and install script placed in the folder).
    /// </summary>
    public class frmDevOrIIS : System.Windows.Forms.Form
    {
        public string FolderPath;
        public bool UseWebDev;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.RadioButton rdbWebDev;
        private System.Windows.Forms.RadioButton rdbIIS;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;

        public frmDevOrIIS()
        {
            InitializeComponent();
            // Without a development server only IIS is offered.
            if (!SetupUtils.HasDevServer())
            {
                // InitializeComponent checks rdbWebDev by default, so the check moves to rdbIIS
                // and the form still starts with a usable choice.
                rdbWebDev.Enabled = false;
                rdbIIS.Checked = true;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Opens the folder browser at the typed path, if any; a cancelled browse keeps the
            // text.
            if (txtFolder.Text.Length > 0) dlgFolder.SelectedPath = txtFolder.Text;
            if (dlgFolder.ShowDialog(this) == DialogResult.OK)
                txtFolder.Text = dlgFolder.SelectedPath;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtFolder.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please select a folder for the website.", "Folder missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            FolderPath = txtFolder.Text.Trim();
            UseWebDev = rdbWebDev.Checked;
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(FolderPath)) Directory.CreateDirectory(FolderPath);
            // Set here because btnOk has no DialogResult of its own.
            DialogResult = DialogResult.OK;
            Close();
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
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.rdbWebDev = new System.Windows.Forms.RadioButton();
            this.rdbIIS = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.White;
            this.lblCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(32, 16);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(260, 18);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Where should the website go?";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.DarkGray;
            this.lblLine.Location = new System.Drawing.Point(0, 48);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(962, 1);
            this.lblLine.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(-37, -144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(859, 192);
            this.label1.TabIndex = 2;
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new System.Drawing.Point(32, 64);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(472, 16);
            this.lblFolder.TabIndex = 3;
            this.lblFolder.Text = "Website folder (must be empty):";
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(32, 84);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(376, 21);
            this.txtFolder.TabIndex = 4;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(416, 82);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(88, 25);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // rdbWebDev
            // 
            this.rdbWebDev.Checked = true;
            this.rdbWebDev.Location = new System.Drawing.Point(32, 120);
            this.rdbWebDev.Name = "rdbWebDev";
            this.rdbWebDev.Size = new System.Drawing.Size(472, 20);
            this.rdbWebDev.TabIndex = 6;
            this.rdbWebDev.TabStop = true;
            this.rdbWebDev.Text = "Install here and run it on the development web server";
            this.rdbWebDev.UseVisualStyleBackColor = true;
            // 
            // rdbIIS
            // 
            this.rdbIIS.Location = new System.Drawing.Point(32, 144);
            this.rdbIIS.Name = "rdbIIS";
            this.rdbIIS.Size = new System.Drawing.Size(472, 20);
            this.rdbIIS.TabIndex = 7;
            this.rdbIIS.Text = "IIS: place the archive in the folder and finish in the browser";
            this.rdbIIS.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(280, 184);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(104, 40);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 40);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // dlgFolder
            // 
            this.dlgFolder.Description = "Please select the website folder";
            // 
            // frmDevOrIIS
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 240);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.rdbWebDev);
            this.Controls.Add(this.rdbIIS);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDevOrIIS";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore website";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
