/*
 * A modal dialog that asks which Visual Studio version to use, 2008 or 2010, or lets the user
 * cancel. Each button sets the public Answer and Version fields and closes the form, and the
 * caller reads those fields after the dialog returns.
 */
using System;
using System.Windows.Forms;

namespace TELTETEC
{
	public class frmVersionVisualStudio : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays at its default value if the form is closed without pressing any button.
		/// </summary>
		public NoWebDevInstallAnswer Answer;
		/// <summary>
		/// Stays 0 when the user cancels or closes the form without choosing a version.
		/// </summary>
		public int Version = 0;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.FolderBrowserDialog dlgFolders;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn2008;
		private System.Windows.Forms.Button btn2010;

		public frmVersionVisualStudio()
		{
			InitializeComponent();
		}

		private void btn2008_Click(object sender, System.EventArgs e)
		{
			// The year set here is the value callers read as the chosen version.
			this.Version = 2008;
			this.Answer = NoWebDevInstallAnswer.VisualStudio;
			this.Close();
		}

		private void btn2010_Click(object sender, System.EventArgs e)
		{
			this.Version = 2010;
			this.Answer = NoWebDevInstallAnswer.VisualStudio;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Version is left unchanged, so after a cancel it is still 0.
			this.Answer = NoWebDevInstallAnswer.Cancel;
			this.Close();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVersionVisualStudio));
			this.btnCancel = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.dlgFolders = new System.Windows.Forms.FolderBrowserDialog();
			this.label2 = new System.Windows.Forms.Label();
			this.lblLine = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btn2008 = new System.Windows.Forms.Button();
			this.btn2010 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new System.Drawing.Point(383, 218);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(120, 40);
			this.btnCancel.TabIndex = 40;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(32, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(484, 131);
			this.label3.TabIndex = 38;
			this.label3.Text = resources.GetString("label3.Text");
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(32, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(265, 18);
			this.label2.TabIndex = 37;
			this.label2.Text = "Please read these instructions:";
			// 
			// lblLine
			// 
			this.lblLine.BackColor = System.Drawing.Color.DarkGray;
			this.lblLine.Location = new System.Drawing.Point(0, 50);
			this.lblLine.Margin = new System.Windows.Forms.Padding(35, 30, 35, 30);
			this.lblLine.Name = "lblLine";
			this.lblLine.Padding = new System.Windows.Forms.Padding(35, 30, 35, 30);
			this.lblLine.Size = new System.Drawing.Size(825, 1);
			this.lblLine.TabIndex = 34;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(-32, -142);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(736, 192);
			this.label1.TabIndex = 33;
			// 
			// btn2008
			// 
			this.btn2008.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn2008.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn2008.Location = new System.Drawing.Point(35, 218);
			this.btn2008.Name = "btn2008";
			this.btn2008.Padding = new System.Windows.Forms.Padding(14, 3, 7, 3);
			this.btn2008.Size = new System.Drawing.Size(156, 40);
			this.btn2008.TabIndex = 42;
			this.btn2008.Text = "Visual Studio 2008";
			this.btn2008.UseVisualStyleBackColor = true;
			this.btn2008.Click += new System.EventHandler(this.btn2008_Click);
			// 
			// btn2010
			// 
			this.btn2010.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn2010.Location = new System.Drawing.Point(210, 218);
			this.btn2010.Name = "btn2010";
			this.btn2010.Padding = new System.Windows.Forms.Padding(14, 3, 7, 3);
			this.btn2010.Size = new System.Drawing.Size(156, 40);
			this.btn2010.TabIndex = 41;
			this.btn2010.Text = "Visual Studio 2010";
			this.btn2010.UseVisualStyleBackColor = true;
			this.btn2010.Click += new System.EventHandler(this.btn2010_Click);
			// 
			// frmVersionVisualStudio
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(522, 273);
			this.Controls.Add(this.btn2008);
			this.Controls.Add(this.btn2010);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblLine);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmVersionVisualStudio";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
