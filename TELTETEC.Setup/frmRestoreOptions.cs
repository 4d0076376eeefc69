/*
 * Two check boxes, both checked by default, that the caller reads through DisableTasks and
 * DisableSSL once the dialog closes. OK is the only button and there is no CancelButton. Closing
 * the window with the title bar therefore gives a non-OK result, while the properties still report
 * the check box states.
 */
using System;
using System.Windows.Forms;

namespace TELTETEC
{
    /// <summary>
    /// Options for restoring a database over an existing installation.
    /// </summary>
    public class frmRestoreOptions : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkDisableTasks;
        private System.Windows.Forms.CheckBox chkDisableSSL;
        private System.Windows.Forms.Button btnOk;

        public frmRestoreOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the live check box state. It is true unless the user unticked the box.
        /// </summary>
        public bool DisableTasks
        {
            get { return chkDisableTasks.Checked; }
        }

        public bool DisableSSL
        {
            get { return chkDisableSSL.Checked; }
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
        /// label1 spans from y = -144 to y = 48 and forms the white header band above the divider
        /// line.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkDisableTasks = new System.Windows.Forms.CheckBox();
            this.chkDisableSSL = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.White;
            this.lblCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(32, 16);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(200, 18);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Restore options";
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
            // chkDisableTasks
            // 
            this.chkDisableTasks.Checked = true;
            this.chkDisableTasks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisableTasks.Location = new System.Drawing.Point(32, 72);
            this.chkDisableTasks.Name = "chkDisableTasks";
            this.chkDisableTasks.Size = new System.Drawing.Size(472, 20);
            this.chkDisableTasks.TabIndex = 3;
            this.chkDisableTasks.Text = "Disable scheduled tasks in the restored database";
            this.chkDisableTasks.UseVisualStyleBackColor = true;
            // 
            // chkDisableSSL
            // 
            this.chkDisableSSL.Checked = true;
            this.chkDisableSSL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisableSSL.Location = new System.Drawing.Point(32, 100);
            this.chkDisableSSL.Name = "chkDisableSSL";
            this.chkDisableSSL.Size = new System.Drawing.Size(472, 20);
            this.chkDisableSSL.TabIndex = 4;
            this.chkDisableSSL.Text = "Disable SSL for edit mode";
            this.chkDisableSSL.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(400, 144);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(104, 40);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // frmRestoreOptions
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 200);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkDisableTasks);
            this.Controls.Add(this.chkDisableSSL);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRestoreOptions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
