/*
 * Fetches one installer file by one of two routes while the dialog stays responsive. Mode 1 reads
 * the whole setup program on a pool thread and posts the result back with BeginInvoke. The other
 * modes stream a template to a fresh temporary file through WebClient, whose progress and
 * completion events arrive on the form's thread because the download starts there. Both routes end
 * in finish(), which sets DialogResult, removes any partial file and closes the form.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace TELTETEC
{
    /// <summary>
    /// Downloads one file from the installation service and shows the progress.
    /// Mode 1: the newest setup program, saved as the program's path + ".tmp.exe" (SetupUtils.StartUp
    /// starts it after the form closes). Mode 2: the empty website template, mode 3: the website
    /// with sample content, each saved to a temporary *.site file named by FilePath.
    /// DialogResult is OK when the file was saved.
    /// </summary>
    public class frmDownloadFile : System.Windows.Forms.Form
    {
        /// <summary>
        /// Where the downloaded file is saved.
        /// </summary>
        public string FilePath;
        private int _mode;
        private WebClient _client;
        /// <summary>
        /// Set only when Cancel stops a running WebClient download; it turns the completion into a
        /// silent cancel.
        /// </summary>
        private bool _cancelled;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar prgDownload;
        private System.Windows.Forms.Button btnCancel;

        public frmDownloadFile(int mode)
        {
            InitializeComponent();
            _mode = mode;
        }

        private void frmDownloadFile_Shown(object sender, EventArgs e)
        {
            if (_mode == 1)
            {
                // GetLatestSetup returns the whole file at once, so only activity is shown.
                FilePath = Application.ExecutablePath + ".tmp.exe";
                lblInfo.Text = "Downloading the latest version of the setup program...";
                prgDownload.Style = ProgressBarStyle.Marquee;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    Exception error = null;
                    try
                    {
                        File.WriteAllBytes(FilePath, SetupUtils.GetLatestSetup());
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    // finish() touches controls, so it is posted to the form's thread with the
                    // error captured; cancelled is false because this route has no cancel request.
                    this.BeginInvoke(new Action(delegate { finish(error, false); }));
                });
            }
            else
            {
                // A new GUID for each run, so a run does not reuse an earlier temporary file.
                FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".site");
                lblInfo.Text = "Downloading the " + (_mode == 2 ? "empty website" : "website with sample content") + "...";
                _client = new WebClient();
                _client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                _client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
                // Mode 2 asks for the EMPTY template; any other mode, 3 included, asks for SAMPLE.
                _client.DownloadFileAsync(new Uri(SetupUtils.ServiceUrl + "ACTION=GETTEMPLATE&TEMPLATE=" + (_mode == 2 ? "EMPTY" : "SAMPLE") + "&DOWNLOAD_ID=" + SetupUtils.DownloadId), FilePath);
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The percentage is clamped to 0..100 for the bar, and the total size is added only
            // when it is positive; otherwise only the received size is shown.
            prgDownload.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            lblProgress.Text = SetupUtils.GetByteSizeString(e.BytesReceived) + (e.TotalBytesToReceive > 0 ? " of " + SetupUtils.GetByteSizeString(e.TotalBytesToReceive) : "");
        }

        private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Mono reports a cancelled download as an error.
            finish(_cancelled ? null : e.Error, _cancelled || e.Cancelled);
        }

        private void finish(Exception error, bool cancelled)
        {
            // An error or a cancel removes the partial file and ignores delete failures; only an
            // error shows a message, and both give DialogResult Cancel.
            if (error != null || cancelled)
            {
                try
                {
                    if (File.Exists(FilePath))
                        File.Delete(FilePath);
                }
                catch
                {
                }
                if (error != null)
                    MessageBox.Show(this, "The download failed. " + error.Message, "Download", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Switching from the mode 1 marquee to blocks lets the full bar show.
                prgDownload.Style = ProgressBarStyle.Blocks;
                prgDownload.Value = 100;
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While WebClient is busy the form stays open; CancelAsync leads to
            // DownloadFileCompleted, which closes the form through finish(). Otherwise, as in mode
            // 1, the form closes at once with Cancel.
            if (_client != null && _client.IsBusy)
            {
                _cancelled = true;
                _client.CancelAsync();
                return;
            }
            this.DialogResult = DialogResult.Cancel;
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.prgDownload = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(400, 20);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Downloading...";
            // 
            // prgDownload
            // 
            this.prgDownload.Location = new System.Drawing.Point(20, 48);
            this.prgDownload.Name = "prgDownload";
            this.prgDownload.Size = new System.Drawing.Size(400, 23);
            this.prgDownload.TabIndex = 1;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(20, 80);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(260, 20);
            this.lblProgress.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(300, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmDownloadFile
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 140);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.prgDownload);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDownloadFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download";
            this.Shown += new System.EventHandler(this.frmDownloadFile_Shown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
