/*
 * Modal notice showing the constructor's build number as "b" plus the number, so 123 gives "The
 * website runs build b123."; OK is both AcceptButton and CancelButton, so Enter and Esc both close
 * it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace TELTETEC
{
	/// <summary>
	/// Shows the build a website runs.
	/// </summary>
	public class frmBuildInfo : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Button btnOK;

		public frmBuildInfo(int build)
		{
			InitializeComponent();
			lblBuild.Text = "The website runs build b" + build.ToString() + ".";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblBuild = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblBuild
			// 
			this.lblBuild.AutoSize = true;
			this.lblBuild.Location = new System.Drawing.Point(20, 24);
			this.lblBuild.Name = "lblBuild";
			this.lblBuild.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(206, 60);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 30);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// frmBuildInfo
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(326, 106);
			this.Controls.Add(this.lblBuild);
			this.Controls.Add(this.btnOK);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBuildInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Build details";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
