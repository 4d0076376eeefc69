/*
 * Runs a three-stage website download behind a progress dialog. The constructor settles the target
 * file, and Shown either closes at once or hands download() to a pool thread. downloadNow() starts
 * a database extraction on the site and polls it every 500 ms. It then starts the archive job from
 * that extraction's id, polls the search, and pulls chunks into the file until the site reports
 * completion. The UI thread and the worker share _cancelled, _jobId and _closingMessage: Cancel
 * only sets the flag, each step checks it through cancel(), and FormClosing shows whatever message
 * the worker left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using TELTETEC.Common;

namespace TELTETEC
{
    /// <summary>
    /// Downloads a website as a .site archive on a pool thread: the site extracts its database,
    /// searches its files, then sends the archive in chunks that are written to the file.
    /// </summary>
    public class frmDownload : System.Windows.Forms.Form
    {
        private string _address;
        private string _username;
        private string _password;
        private string _fileName;
        /// <summary>
        /// Id of the site job a stop request goes to: first the extraction id, then the download
        /// job id, and null once the archive is complete.
        /// </summary>
        private string _jobId;
        private bool _cancelled;
        /// <summary>
        /// Left by the worker for FormClosing; null means the form closes silently, as after a
        /// clean success or when no file was chosen.
        /// </summary>
        private string _closingMessage;
        private TELTETECCom _com;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar prgProgress;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblDescription2;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label label1;

        public frmDownload(string address, string username, string password, string fileName)
        {
            _address = SetupUtils.CleanWebsiteUrl(address);
            _username = username;
            _password = password;
            _fileName = fileName;

            // The dialog appears before the form is built; dismissing it leaves _fileName null,
            // which Shown treats as a request to close at once.
            if (string.IsNullOrEmpty(_fileName))
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "Website archive (*.site)|*.site";
                dlg.FileName = SetupUtils.GetWebsiteName(address) + ".site";
                _fileName = dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
            }

            InitializeComponent();
        }

        private void frmDownload_Shown(object sender, EventArgs e)
        {
            if (_fileName == null)
            {
                Close();
                return;
            }
            // Polling, Thread.Sleep and the blocking site calls run here so the window stays
            // responsive.
            ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object o)
            {
                download();
            }));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The worker sees the flag between calls and asks the site to stop its job.
            _cancelled = true;
            btnCancel.Text = "Cancelling..";
            btnCancel.Enabled = false;
        }

        private void frmDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Information icon for a user cancel, Warning for errors and for an archive that lacks
            // files.
            if (_closingMessage != null)
                MessageBox.Show(_closingMessage, "Site Download", MessageBoxButtons.OK, _cancelled ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Runs on the pool thread and closes the form; FormClosing shows _closingMessage.
        /// </summary>
        private void download()
        {
            // Stays Cancel unless downloadNow() returns true; an exception also leaves it Cancel
            // and puts its text in _closingMessage.
            DialogResult result = DialogResult.Cancel;
            try
            {
                if (downloadNow())
                    result = DialogResult.OK;
                else
                    _closingMessage = "The download was cancelled.";
            }
            catch (Exception ex)
            {
                _closingMessage = ex.Message;
            }
            if (result != DialogResult.OK)
            {
                // A cancelled or failed run leaves no partial archive, and a failing delete is
                // ignored so the form still closes. The FileStream is already disposed here,
                // because its using block ends on return or exception.
                try { if (File.Exists(_fileName)) File.Delete(_fileName); }
                catch { }
            }
            SetupUtils.OnFormThread(this, delegate
            {
                this.DialogResult = result;
                Close();
            });
        }

        private bool cancel()
        {
            // A stop request is sent only once a job id exists, and its errors are swallowed; the
            // result is the flag alone, so the worker still stops even if the request fails.
            if (_cancelled && _jobId != null)
            {
                try { _com.CancelDownload(_jobId); }
                catch { }
            }
            return _cancelled;
        }

        private bool downloadNow()
        {
            _com = new TELTETECCom(_address, _username, _password);
            // The controls are changed on the form's own thread.
            SetupUtils.OnFormThread(this, delegate
            {
                prgProgress.Minimum = 0;
                // A range of 1000 gives tenths of a percent: 45.3 % becomes 453, and the clamp
                // shows 120 % as full and a negative value as empty.
                prgProgress.Maximum = 1000;
                lblCaption.Text = "Extracting database...";
            });

            // the site extracts its database

            string databaseId = _com.StartDatabaseExtraction();
            _jobId = databaseId;
            DatabaseExtractionStatus databaseStatus;
            do
            {
                // The first status call comes half a second after the start, and cancel() runs
                // before every status call, so a cancel takes effect within one poll.
                Thread.Sleep(500);
                if (cancel()) return false;
                databaseStatus = _com.GetDatabaseExtractionStatus(databaseId);
                SetupUtils.OnFormThread(this, delegate
                {
                    lblDescription.Text = databaseStatus.Caption;
                    lblDescription2.Text = databaseStatus.Description;
                    prgProgress.Value = (int)Math.Min(1000, Math.Max(0, databaseStatus.ProgressInPercentage * 10));
                });
            } while (!databaseStatus.Completed);

            // the site searches its files

            SetupUtils.OnFormThread(this, delegate
            {
                lblCaption.Text = "Searching files...";
                prgProgress.Value = 0;
            });
            _jobId = _com.StartDownload(new ArchiveSearcher(databaseId));
            ArchiveSearchStatus searchStatus;
            do
            {
                Thread.Sleep(500);
                if (cancel()) return false;
                searchStatus = _com.GetSearchStatus(_jobId);
                SetupUtils.OnFormThread(this, delegate
                {
                    lblDescription.Text = searchStatus.FilesFound + " files found, " + SetupUtils.GetByteSizeString(searchStatus.BytesFound);
                    lblDescription2.Text = searchStatus.CurrentPath;
                });
            } while (!searchStatus.Completed);

            // the archive comes in chunks

            SetupUtils.OnFormThread(this, delegate { lblCaption.Text = "Downloading website..."; });
            DateTime start = DateTime.Now;
            long received = 0;
            long bytesRead, bytesToCompress;
            List<string> failed = new List<string>();
            bool completed;
            using (FileStream file = File.Create(_fileName))
            {
                do
                {
                    if (cancel()) return false;
                    byte[] data;
                    List<string> failedNow;
                    // Each call returns the next chunk, and the chunk from the final call, which
                    // sets completed, is still written. bytesRead and bytesToCompress keep only
                    // the values from that final call.
                    completed = _com.Download(_jobId, out data, out bytesRead, out bytesToCompress, out failedNow);
                    file.Write(data, 0, data.Length);
                    received += data.Length;
                    if (failedNow != null) failed.AddRange(failedNow);

                    TimeSpan elapsed = DateTime.Now - start;
                    // the archive is compressed, so the found bytes are an upper estimate
                    double part = searchStatus.BytesFound > 0 ? Math.Min(1d, (double)received / searchStatus.BytesFound) : 0;
                    SetupUtils.OnFormThread(this, delegate
                    {
                        prgProgress.Value = (int)(part * 1000);
                        lblDescription.Text = SetupUtils.GetByteSizeString(received) + " downloaded in " + SetupUtils.GetTimespanStringShort(elapsed);
                        // The divisor is at least one second, so 300 KB after 0.4 s shows as 300
                        // KB/sec rather than 750 KB/sec.
                        lblDescription2.Text = received > 0 ? SetupUtils.GetByteSizeString(received / Math.Max(1, elapsed.TotalSeconds)) + "/sec" : "";
                    });
                } while (!completed);
            }
            _jobId = null;
            SetupUtils.OnFormThread(this, delegate { prgProgress.Value = 1000; });

            // Files the site listed as unreadable take precedence; otherwise 8 MB read of 10 MB is
            // reported as 2 MB missing. Both messages still come with an OK result.
            if (failed.Count > 0)
                _closingMessage = "The website could not read these files:" + Environment.NewLine + string.Join(Environment.NewLine, failed.ToArray());
            else if (bytesRead < bytesToCompress)
                _closingMessage = "The website could not read " + SetupUtils.GetByteSizeString(bytesToCompress - bytesRead) + " of its files; they are missing in the archive.";
            return true;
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblDescription2 = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(400, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 40);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new System.Drawing.Point(32, 112);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(472, 16);
            this.prgProgress.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(32, 64);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(472, 16);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Please wait...";
            // 
            // lblDescription2
            // 
            this.lblDescription2.Location = new System.Drawing.Point(32, 88);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(472, 16);
            this.lblDescription2.TabIndex = 3;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.White;
            this.lblCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(32, 16);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(215, 18);
            this.lblCaption.TabIndex = 4;
            this.lblCaption.Text = "Connecting, please wait...";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.DarkGray;
            this.lblLine.Location = new System.Drawing.Point(0, 48);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(962, 1);
            this.lblLine.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(-37, -144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(859, 192);
            this.label1.TabIndex = 6;
            // 
            // frmDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 200);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.prgProgress);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblDescription2);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Downloading website";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDownload_FormClosing);
            this.Shown += new System.EventHandler(this.frmDownload_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
