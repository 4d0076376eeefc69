/*
 * Asks what to do after a restore and records it in Answer: Browse and Close set it and close at
 * once, while Open in Visual Studio first shows frmVersionVisualStudio and closes only when that
 * dialog answers VisualStudio, copying its Version. The caller reads Answer and Version after the
 * form closes. Esc clicks the Close button through CancelButton.
 */
using System;
using System.Windows.Forms;

namespace TELTETEC
{
    /// <summary>
    /// Shown after a website was restored: close, open it in Visual Studio (version picked with
    /// frmVersionVisualStudio) or browse it on the development server.
    /// </summary>
    public class frmAfterWebDevInstall : System.Windows.Forms.Form
    {
        public AfterWebDevInstallAnswer Answer;
        /// <summary>
        /// The Visual Studio version the solution file is made for; the one supported unless
        /// another is picked.
        /// </summary>
        public int Version = 2010;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnVisualStudio;
        private System.Windows.Forms.Button btnClose;

        public frmAfterWebDevInstall()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            Answer = AfterWebDevInstallAnswer.Browse;
            Close();
        }

        private void btnVisualStudio_Click(object sender, EventArgs e)
        {
            frmVersionVisualStudio frmVersion = new frmVersionVisualStudio();
            frmVersion.ShowDialog(this);
            // Cancelling the version dialog leaves this form open with Answer and Version
            // unchanged.
            if (frmVersion.Answer != NoWebDevInstallAnswer.VisualStudio) return;
            Version = frmVersion.Version;
            Answer = AfterWebDevInstallAnswer.VisualStudio;
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Answer = AfterWebDevInstallAnswer.Close;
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

        /// <summary>
        /// label1 spans y -144 to 48, a white band ending on the 1-pixel grey lblLine at y 48;
        /// added after lblCaption and lblLine, it sits behind them in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnVisualStudio = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.White;
            this.lblCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(32, 16);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(300, 18);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Website restored";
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
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(32, 64);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(472, 48);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "The website was restored. Browse it on the development web server or open it in Visual Studio.";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(32, 128);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(140, 40);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "Browse website";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnVisualStudio
            // 
            this.btnVisualStudio.Location = new System.Drawing.Point(184, 128);
            this.btnVisualStudio.Name = "btnVisualStudio";
            this.btnVisualStudio.Size = new System.Drawing.Size(160, 40);
            this.btnVisualStudio.TabIndex = 5;
            this.btnVisualStudio.Text = "Open in Visual Studio";
            this.btnVisualStudio.UseVisualStyleBackColor = true;
            this.btnVisualStudio.Click += new System.EventHandler(this.btnVisualStudio_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(400, 128);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 40);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmAfterWebDevInstall
            // 
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 184);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnVisualStudio);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAfterWebDevInstall";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore completed";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
