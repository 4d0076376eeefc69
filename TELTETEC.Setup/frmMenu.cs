/*
 * Runs the setup tool's main menu form. On load it reads an optional file argument, shows the
 * license and registration steps, and then may start a site install straight away. Action buttons
 * open modal wizards: new installation, download, restore from an archive and update. The form
 * hides itself while each wizard runs and reappears when it closes. The folder and open-file
 * dialogs are shared between handlers, and the registry value "LastSelectedPath" is written by
 * InstallSiteFile and btnUpdate_Click and read back by btnUpdate_Click.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Management;
using TELTETEC.Engine.Workflow.Methods;

namespace TELTETEC {
    public partial class frmMenu : Form {
        /// <summary>
        /// Path of an archive passed in through activation data; it stays null unless frmMenu_Load
        /// finds a file URL in the first argument.
        /// </summary>
        string _siteFile;
        public frmMenu() {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;

        }
        private void frmMenu_Load(object sender, EventArgs e) {

            // Sets the process-wide protocol to TLS 1.2 before any dialog opened from this form
            // makes a web request.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            try {
                // If we have an argument that is a file path then trigger the site installer.
                if (System.AppDomain.CurrentDomain.SetupInformation.ActivationArguments != null) {
                    // Any exception while reading activation data is swallowed by the empty catch,
                    // which leaves _siteFile null so no automatic install happens.
                    var args = System.AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData;
                    if (args != null && args.Length > 0) {
                        var fileProtocol = "file:///";
                        if (args[0].StartsWith(fileProtocol, StringComparison.OrdinalIgnoreCase)) {
                            _siteFile = System.Web.HttpUtility.UrlDecode(args[0].Substring(fileProtocol.Length).Replace("/", @"\"));
                        }
                    }
                }
            } catch { }

            // The license dialog is skipped only when the stored value is exactly "true"
            // (case-sensitive); a missing value defaults to "false", so it shows.
            if (SetupUtils.GetRegValue<string>("frmLicense_chkDoNotShowAgain1", "false") != "true") {
                frmLicense lic = new frmLicense();
                lic.ShowDialog(this);
            }
            // The registration panel sits at the same place as the action buttons and covers them,
            // so while it is visible the user must press Continue before reaching them.
            if (SetupUtils.ShowReg()) {
                pnlRegistration.Visible = true;
            } else {
                pnlRegistration.Visible = false;
            }

            // We can optionally install a site based on the path of a site file.
            if (_siteFile != null && File.Exists(_siteFile))
                InstallSiteFile(_siteFile, this, false);
        }

        // Tasks to step the user through the creation of a new site (eg. downloaded, local, or new from a system template).
        private void btnCreate_Click(object sender, EventArgs e) {
            // ShowDialog blocks until the wizard closes, so Show runs only afterwards and the menu
            // is hidden for the whole wizard.
            this.Hide();
            frmNewInstallation wizard = new frmNewInstallation();
            wizard.ShowDialog(this);
            this.Show();
        }

        private void btnCopy_Click(object sender, EventArgs e) {
        }

        private void btnDownload_Click(object sender, EventArgs e) {
            frmConnect connect = new frmConnect();
            // The connection dialog supplies address and credentials; if it is cancelled, nothing
            // else happens. The menu is shown again whatever the download dialog returns, but the
            // success message appears only on OK.
            if (connect.ShowDialog(this) == DialogResult.OK) {
                frmDownload form = new frmDownload(connect.Address, connect.Username, connect.Password, null);
                this.Hide();
                if (form.ShowDialog(this) == DialogResult.OK) {
                    MessageBox.Show("Download completed sucessfully.","Site Download",MessageBoxButtons.OK,MessageBoxIcon.Information);
                  
                }
                this.Show();

            }
        }
        /// <summary>
        /// Shared by frmMenu_Load and btnInstall_Click to route an archive to the right installer.
        /// A database-only archive goes straight to a connection dialog and a local install with no
        /// folder. Any other archive first asks for a target folder and a hosting choice: the
        /// development-server branch installs locally, and the other branch prepares the folder for
        /// installation through the web server.
        /// </summary>
        public static void InstallSiteFile(string siteFile, Form parentForm, bool newInstall) {
            if (SetupUtils.ContainsDatabaseOnly(siteFile)) {
                frmDbConnection dbDialog = new frmDbConnection(parentForm);
                DialogResult dbResult = dbDialog.ShowDialog(parentForm);
                if (dbResult == DialogResult.OK) {
                    frmInstallLocal installLocal = new frmInstallLocal(siteFile, dbDialog.GetDatabaseProvider(), dbDialog.GetConnectionString(), null, newInstall);
                    installLocal.ShowDialog(parentForm);
                }
            } else {
                frmDevOrIIS f = new frmDevOrIIS();
                DialogResult result = f.ShowDialog(parentForm);
                if (result == DialogResult.OK) {
                    // Remembered so btnUpdate_Click can preselect the same folder later.
                    SetupUtils.SetRegValue("LastSelectedPath", f.FolderPath);
                    // Any existing teltetec.site is removed first, because File.Copy below does not
                    // overwrite and would throw if the file were still there.
                    string siteFilePath = f.FolderPath + "\\teltetec.site";
                    if (File.Exists(siteFilePath)) File.Delete(siteFilePath);
                    // Only the development-server branch asks for database details, and only when
                    // the archive contains a database; otherwise frmInstallLocal gets null for
                    // both.
                    if (f.UseWebDev) {
                        if (SetupUtils.DoesSiteFileContainDatabase(siteFile)) {
                            frmDbConnection db = new frmDbConnection(parentForm);
                            db.WebsitePath = f.FolderPath;
                            DialogResult dbResult = db.ShowDialog(parentForm);
                            if (dbResult == DialogResult.OK) {
                                string connString = db.GetConnectionString();
                                // Makes the connection string relative to the site. Example: with
                                // folder "C:\Sites\A", "Data Source=C:\Sites\A\App_Data\x.sdf"
                                // becomes "Data Source=~\App_Data\x.sdf". The replacement is exact
                                // and case-sensitive.
                                connString = connString.Replace(f.FolderPath, "~");
                                frmInstallLocal installLocal = new frmInstallLocal(siteFile, db.GetDatabaseProvider(), connString, f.FolderPath, newInstall);
                                installLocal.ShowDialog(parentForm);
                            }
                        } else {
                            frmInstallLocal installLocal = new frmInstallLocal(siteFile, null, null, f.FolderPath, newInstall);
                            installLocal.ShowDialog(parentForm);
                        }
                    } else {
                        // The install script and the archive under its fixed name are placed in
                        // the folder, and the message tells the user to finish the install by
                        // browsing the site; Explorer is then opened on that folder.
                        SetupUtils.SaveInstallScript(f.FolderPath);
                        File.Copy(siteFile, siteFilePath);
                        MessageBox.Show("Make sure the files located at the root of an IIS website application.\n\nBrowse the website to continue the installation.");
                        Process.Start("explorer.exe", f.FolderPath);

                    }
                }
            }
        }
        private void btnInstall_Click(object sender, EventArgs e) {
            // These settings persist on the shared dlgOpen, so the archive-listing menu item later
            // opens with the same filter and title.
            this.dlgOpen.Filter = "Website archive file (*.site)|*.site|All files (*.*)|*.*";
            this.dlgOpen.Title = "Locate the website archive file:";
            if (dlgOpen.ShowDialog() == DialogResult.OK) {
                InstallSiteFile(dlgOpen.FileName, this, false);
            }
        }
        /// <summary>
        /// Wired to the "Install plugin" button in the designer; it forwards to the same handler as
        /// the Tools menu item.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e) {
            btnInstallPlugin_Click(sender, e);
        }
        private void pictureBox1_Click(object sender, EventArgs e) {
            Process.Start("http://www.sitevendor.example");
        }
        private void picLogo_Click(object sender, EventArgs e) {

        }
        private void label1_Click(object sender, EventArgs e) {
            Process.Start("http://www.sitevendor.example");
        }
        /// <summary>
        /// A right click shows SetupUtils.DownloadId; any other button opens the vendor page in the
        /// default browser.
        /// </summary>
        private void picLogo_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                MessageBox.Show(SetupUtils.DownloadId);
            } else {
                Process.Start("http://www.sitevendor.example");
            }
        }

        private void chkReceiveNews_CheckedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Hiding the panel uncovers the action buttons before the details are handed to
        /// SetupUtils.Reg. The fields are passed exactly as typed, including empty ones.
        /// </summary>
        private void btnReg_Click(object sender, EventArgs e) {
            pnlRegistration.Visible = false;
            SetupUtils.Reg(txtName.Text, txtCompany.Text, txtEmail.Text, chkReceiveNews.Checked);
        }

        /// <summary>
        /// Focus is set in Shown rather than Load because a control can take focus only once the
        /// form is on screen.
        /// </summary>
        private void frmMenu_Shown(object sender, EventArgs e) {
            if (pnlRegistration.Visible) {
                txtName.Focus();
            }
        }

        private void tip_Popup(object sender, PopupEventArgs e) {

        }

        private void label2_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// A double click on the description next to the install button shows the build number.
        /// </summary>
        private void label2_DoubleClick(object sender, EventArgs e) {
            MessageBox.Show("Build: " + SetupUtils.GetThisBuild().ToString());
        }

        private void btnDownloadVS_Click(object sender, EventArgs e) {
            Process.Start("http://www.microsoft.com/express/Web/");
            SetupUtils.Log("SetupExe", "DownloadVisualStudio");
        }
        /// <summary>
        /// Nothing is launched or logged unless the user confirms with OK. A .vsix file next to the
        /// executable is opened with its registered handler; if it is absent, the download page
        /// opens instead. The event is logged in both cases.
        /// </summary>
        private void btnInstallPlugin_Click(object sender, EventArgs e) {
            if (MessageBox.Show("Uninstall previous versions before you click OK below. " + Environment.NewLine +
                "Look under \"Tools\\Extensions and Updates\" in Visual Studio. ", "Norrovio Ontology Plugin", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK) {
                string fn = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Cymetia Visual Studio Plugin.vsix");
                if (File.Exists(fn)) {
                    Process.Start(fn);
                } else {
                    Process.Start("http://www.cmsvendor.example/download");
                }
                SetupUtils.Log("SetupExe", "InstalledPlugIn");
            }
        }

        private void btnNoSQL_Click(object sender, EventArgs e) {
        }

        #region links to norrovio website

        private void supportFormToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://www.cmsvendor.example/support-form");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://www.cmsvendor.example");
        }

        private void supportForumToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://developer.cmsvendor.example/forums1");
        }

        private void developerCommunityToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://developer.cmsvendor.example");
        }

        private void emailUsToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("mailto:support@cmsvendor.example");
        }

        private void callUsToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://www.cmsvendor.example/contact");
        }

        private void installationToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://developer.cmsvendor.example/installation2");
        }

        private void developersToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://developer.cmsvendor.example/developer-guide");
        }

        private void endUsersToolStripMenuItem_Click(object sender, EventArgs e) {
            Process.Start("http://www.cmsvendor.example/user-manual-editors");
        }

        #endregion

        private void convertWebsiteToWebApplicationToolStripMenuItem_Click(object sender, EventArgs e) {
            dlgFolder.Description = "Please select website root folder";
            if (dlgFolder.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                // The development server for the folder is stopped before the files are converted
                // in place.
                SetupUtils.StopDevServer(dlgFolder.SelectedPath);
                try {
                    Definition.Codegeneration.ConverterWebsiteToApplication.Convert(dlgFolder.SelectedPath, true);
                    MessageBox.Show(this, "Website converted successfully" +
                        Environment.NewLine + Environment.NewLine + "Continue in Visual Studio to build and run the website.",
                        "Website converted successfully", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // This line is inside the try, so a missing solution file is also reported
                    // under the "Failed to convert website" title.
                    Process.Start(dlgFolder.SelectedPath + "\\WebSite.sln");
                } catch (Exception ex) {
                    MessageBox.Show(this, ex.Message, "Failed to convert website", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void installVisualStudioPlugin_Click(object sender, EventArgs e) {
            btnInstallPlugin_Click(sender, e);
        }

        private void installVisualStudioExpressToolStripMenuItem_Click(object sender, EventArgs e) {
            btnDownloadVS_Click(sender, e);
        }

        private void label7_Click(object sender, EventArgs e) {

        }

        private void enableRemoteInstallationToolStripMenuItem_Click(object sender, EventArgs e) {

        }

        private void useNET20VersionOfCassiniToolStripMenuItem_Click(object sender, EventArgs e) {

        }

        private void updateWebsiteToLatestVersionToolStripMenuItem_Click(object sender, EventArgs e) {

        }

        private void btnUpdate_Click(object sender, EventArgs e) {
            // A remembered folder is preselected only if it still exists.
            string path = SetupUtils.GetRegValue<string>("LastSelectedPath", null);
            if(path != null && Directory.Exists(path)) dlgFolder.SelectedPath = path;
            dlgFolder.Description = "Please locate the website root folder";
            if (dlgFolder.ShowDialog(this) != DialogResult.OK) return;
            // The choice is saved before it is checked, so even a rejected folder becomes the next
            // default.
            SetupUtils.SetRegValue("LastSelectedPath", dlgFolder.SelectedPath);
            // A site root is recognised by a direct subfolder named "teltetec", compared
            // case-insensitively.
            if (!Directory.Exists(dlgFolder.SelectedPath) || !Directory.GetDirectories(dlgFolder.SelectedPath).Select(p => new DirectoryInfo(p).Name.ToLower()).Contains("teltetec")) {
                MessageBox.Show("Folder does not appear to contain a Norrovio website", "Invalid root folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The build read from the site is passed to the update form, which runs modally while
            // the menu is hidden.
            var build = SystemUpdateUtils.GetBuild(dlgFolder.SelectedPath);
            var form = new frmUpdateWebsite(dlgFolder.SelectedPath, build);
            this.Hide();
            form.ShowDialog();
            this.Show();
        }
        /// <summary>
        /// Writes one line per entry path to a text file. Example: opening "backup.site" proposes
        /// "backup.site.txt" as the save name. Cancelling either dialog ends quietly, and any
        /// exception, including one from reading the archive, is shown as "Error: " plus its
        /// message.
        /// </summary>
        private void getListOfFilesInArchiveToolStripMenuItem_Click(object sender, EventArgs ev) {
            try {
            if (dlgOpen.ShowDialog() != DialogResult.OK) return;
            var entries = Common.ArchiveExpander.GetEntries(dlgOpen.FileName);
            StringBuilder sb = new StringBuilder();
            foreach (var entry in entries) {
                sb.AppendLine(entry.PathInArchive);
            }
            dlgSave.FileName = Path.GetFileName(dlgOpen.FileName) + ".txt";
            if (dlgSave.ShowDialog() != DialogResult.OK) return;
            File.WriteAllText(dlgSave.FileName, sb.ToString());
            } catch (Exception ex) {
                MessageBox.Show("Error: " + ex.Message);
            }
        }
    }
}
