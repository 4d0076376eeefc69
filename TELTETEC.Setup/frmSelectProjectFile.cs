/*
 * Lists the .csproj and .vbproj files in the top level of the given folder and preselects the
 * first one. SelectedProjectFile returns the full path of the chosen file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TELTETEC
{
	/// <summary>
	/// Picks the project file of a web application project (at the site root) that the update
	/// adds its new files to and removes its deleted files from.
	/// </summary>
	public class frmSelectProjectFile : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.ListBox lstFiles;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmSelectProjectFile(string siteRootPath)
		{
			InitializeComponent();
			// A null siteRootPath throws here, before any search is made.
			string root = siteRootPath.TrimEnd('\\', '/');
			// GetFiles without a SearchOption does not look into subfolders. All .csproj entries
			// come before the .vbproj entries.
			lstFiles.Items.AddRange(Directory.GetFiles(root, "*.csproj").Concat(Directory.GetFiles(root, "*.vbproj")).ToArray());
			// With no matches, OK is disabled, so neither a click nor Enter can accept an empty
			// choice.
			if (lstFiles.Items.Count > 0) lstFiles.SelectedIndex = 0;
			else btnOK.Enabled = false;
		}

		public string SelectedProjectFile
		{
			// Null when nothing is selected.
			get { return (string)lstFiles.SelectedItem; }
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
			this.lblPrompt = new System.Windows.Forms.Label();
			this.lstFiles = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.AutoSize = true;
			this.lblPrompt.Location = new System.Drawing.Point(20, 20);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.TabIndex = 0;
			this.lblPrompt.Text = "Please select the project file to update with the new and removed files:";
			// 
			// lstFiles
			// 
			this.lstFiles.HorizontalScrollbar = true;
			this.lstFiles.Location = new System.Drawing.Point(23, 44);
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.Size = new System.Drawing.Size(460, 95);
			this.lstFiles.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(277, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 30);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(383, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 30);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmSelectProjectFile
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(506, 198);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.lstFiles);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectProjectFile";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select project file";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
