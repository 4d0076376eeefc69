/*
 * A Windows Forms dialog that updates a website in place. On the first timer tick it asks the
 * license service for the newest build of four channels and fills the choice list, which also
 * offers an update by GUID or from a local zip. The update button gets the zip, reads the database
 * settings from Web.config and runs SystemUpdateUtils on a pool thread while an app-offline file
 * is in place. For Web Application projects the worker then waits on two flags until a second UI
 * timer has let the user pick a project file and has edited its references, file entries and
 * packages.config, using the new and deleted file lists that the update filled in.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TELTETEC.Engine.Workflow.Methods;
using System.Collections.Generic;

namespace TELTETEC
{
    public partial class frmUpdateWebsite : Form
    {
        
        /// <summary>
        /// Ends with a backslash once the constructor has run, so other code can append names such
        /// as "Web.config" or "packages.config" to it directly.
        /// </summary>
        string _siteRootPath;
        int _existingBuild;
        /// <summary>
        /// Handshake between the update worker and tmrModifyProjectFile_Tick: the worker sets this
        /// to ask for the project file dialog, and the tick sets the next field when that dialog
        /// and the project edits are finished.
        /// </summary>
        bool _showProjectFileDialog = false;
        bool _showProjectFileDialogComplete = false;
        /// <summary>
        /// These four hold the latest build numbers that the service returned for channels 0 to 3.
        /// They match the first four entries of cmbUpdateOptions, so the selected index picks one
        /// of them.
        /// </summary>
        int _buildPreAlpha;
        int _buildAlpha;
        int _buildBeta;
        int _buildRelease;
        /// <summary>
        /// Builds below this number get the .NET 3.5 warning in the constructor and again in the
        /// completion message.
        /// </summary>
        const int _firstNet40Build = 1228;

        /// <summary>
        /// Stays null until an update has been started. The Cancel handler only forwards the
        /// request when it is set.
        /// </summary>
        SystemUpdateUtils _update = null; // for later cancelling

        /// <summary>
        /// The update worker replaces both lists and UpdateWebsite fills them.
        /// tmrModifyProjectFile_Tick reads them afterwards to edit the project file.
        /// </summary>
        List<string> _newFiles = new List<string>();
        List<string> _deletedFiles = new List<string>();
        public frmUpdateWebsite(string siteRootPath, int existingBuild)
        {
            InitializeComponent();
            _siteRootPath = siteRootPath;
            // Without the trailing backslash, the path joins below would glue the file name onto
            // the folder name.
            if (!_siteRootPath.EndsWith("\\")) _siteRootPath += "\\";
            _existingBuild = existingBuild;
            initiateControls();
            // Only a warning is shown here. The update is still offered for these builds.
            if (_existingBuild < _firstNet40Build)
            {
                MessageBox.Show("The site you have selected is running .NET v3.5 or earlier. " + Environment.NewLine + Environment.NewLine + "Please upgrade this website to .NET 4.0 or later " + Environment.NewLine + "using Visual Studio after the update is completed. ", "Please note:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void tmrUpdateProgress_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes this a one-time start-up step that runs after the
            // form is shown, not a repeating poll.
            tmrUpdateProgress.Enabled = false;
            cmbUpdateOptions.Visible = false;
            prgProgress.Value = 0;
            // The four service calls below block the UI thread. Each Refresh repaints the label
            // and bar between calls, because the message loop does not run until this handler
            // returns.
            TELTETEC.NorrovioLicenseService.Service service = new TELTETEC.NorrovioLicenseService.Service();
            lblDescription.Text = "Please wait, looking for available updates.";
            this.Refresh();
            // The bar's Maximum is 1000, so these steps of 100, 300, 500 and 900 show 10%, 30%,
            // 50% and 90%.
            prgProgress.Value = 100;
            _buildPreAlpha = service.GetLatestBuildNumber(0);
            lblDescription.Text = "Please wait, looking for available updates....";
            this.Refresh();
            prgProgress.Value = 300;
            _buildAlpha = service.GetLatestBuildNumber(1);
            lblDescription.Text = "Please wait, looking for available updates......";
            this.Refresh();
            prgProgress.Value = 500;
            _buildBeta = service.GetLatestBuildNumber(2);
            lblDescription.Text = "Please wait, looking for available updates..........";
            this.Refresh();
            prgProgress.Value = 900;
            _buildRelease = service.GetLatestBuildNumber(3);
            lblDescription.Text = "Please select update: ";
            this.Refresh();
            // Items 0 to 5 line up with the switch cases in btnUpdate_Click. Adding, removing or
            // reordering items shifts which action each index runs.
            cmbUpdateOptions.Items.Add("Update to latest pre-alpha build " + _buildPreAlpha.ToString());
            cmbUpdateOptions.Items.Add("Update to latest alpha build " + _buildAlpha.ToString());
            cmbUpdateOptions.Items.Add("Update to latest beta build " + _buildBeta.ToString());
            cmbUpdateOptions.Items.Add("Update to latest release build " + _buildRelease.ToString());
            cmbUpdateOptions.Items.Add("Update by GUID...");
            cmbUpdateOptions.Items.Add("Update to with local file...");
            cmbUpdateOptions.SelectedIndex = 0;
            prgProgress.Visible = false;
            cmbUpdateOptions.Visible = true;
            cmbUpdateOptions.Enabled = true;
            btnUpdate.Enabled = true;
            btnInfo.Enabled = true;
            btnUpdate.Focus();
        }

        private void btnInfo_Click(object sender, EventArgs e)
        {
            frmBuildInfo f = new frmBuildInfo(_existingBuild);
            f.ShowDialog(this);
        }

        /// <summary>
        /// Blocks the calling UI handler until the zip has been written to filePath. Any download
        /// error is rethrown, so btnUpdate_Click's catch shows it and resets the controls.
        /// </summary>
        private void downloadUpdate(int build, bool isWebApp,string filePath)
        {
            prgProgress.Value = 0;
            lblDescription.Text = "Looking for update...";
            WebClient client = new WebClient();
            TELTETEC.NorrovioLicenseService.Service service = new NorrovioLicenseService.Service();
            this.Refresh();
            string updateFilePath;
            // The service gives a different update URL for Web Application projects than for
            // Website projects.
            if (!isWebApp) updateFilePath = service.GetUrlOfUpdateFile(build);
            else updateFilePath = service.GetUrlOfUpdateAppFile(build);
            lblDescription.Text = "Initiating download...";
            this.Refresh();
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            // A failed download is only told in the completed event, which can come after IsBusy.
            Exception error = null;
            bool completed = false;
            client.DownloadFileCompleted += (s, e) => { error = e.Error; completed = true; };
            client.DownloadFileAsync(new Uri(updateFilePath), filePath);
            // Application.DoEvents keeps the form pumping messages, so the progress and completed
            // events can be handled while this loop waits on the UI thread.
            while (client.IsBusy || !completed) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            if (error != null) throw error;
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Equal to BytesReceived divided by TotalBytesToReceive. For example, 1,000,000 of
            // 4,000,000 bytes gives 0.25, shown as "25.0%" and set as bar value 250 out of 1000.
            // An unknown total (0 or less) shows 0.
            double ratio = e.TotalBytesToReceive > 0 ? (1 / ((double)e.TotalBytesToReceive / e.BytesReceived)) : 0;
            lblDescription.Text = "Downloading " + TELTETEC.Common.Utils.GetByteSizeString(e.BytesReceived) + " " + ratio.ToString("00.0%");
            prgProgress.Value = (int)Math.Round(ratio * 1000);
            this.Refresh();
        }

        private void downloadUpdateGuid(Guid guid,bool isWebApp, string filePath)
        {
            TELTETEC.NorrovioLicenseService.Service service = new NorrovioLicenseService.Service();
            // The service turns the GUID into a build number, and the download then runs as a
            // normal build download.
            downloadUpdate(service.GetBuildNumberFromGuid(guid.ToString()), isWebApp, filePath);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            TELTETEC.Data.DataAccessObject dao;
            // Each run gets its own folder, named with a new GUID, under the site's
            // TELTETEC\Files\Temp, so downloads never overwrite each other.
            string tempFilePath = _siteRootPath + @"TELTETEC\Files\Temp\" + Guid.NewGuid().ToString();
            Directory.CreateDirectory(tempFilePath);
            tempFilePath += @"\update.zip";
            // The project type decides which update file is downloaded and whether the project
            // file is edited after the update.
            bool isWebApp = SystemUpdateUtils.IsWebAppProjectType(_siteRootPath);
            int toBuild = 0;
            // toBuild is only set for the four channel entries. For the GUID and local-file
            // choices it stays 0, so the build checks below are skipped for them.
            switch (cmbUpdateOptions.SelectedIndex)
            {
                case 0: toBuild = _buildPreAlpha; break;
                case 1: toBuild = _buildAlpha; break;
                case 2: toBuild = _buildBeta; break;
                case 3: toBuild = _buildRelease; break;
            }
            // A build above 2000 is refused for Website projects. For Web Application projects
            // still below build 2000, the instructions page opens whichever button is clicked, and
            // Cancel then stops the update.
            if (toBuild > 2000 ) 
            {
                if (!isWebApp)
                {
                    MessageBox.Show("\"Website\" project types are no longer supported. Update b" + toBuild.ToString() + " and later is only supported on Web Application type projects. Click OK to read more.", "Not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://developer.vendor.example/upgrading-to-the-new-edit-ui"));
                    return;
                } 
                else
                {
                    if (_existingBuild < 2000 )
                    {
                        DialogResult result = MessageBox.Show("When you click OK a browser will open with special instructions for updating to version b" + toBuild.ToString() + " and the update will continue in the background. Click cancel to stop the update and only read the web page.", "--> Please read this! < --", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://developer.vendor.example/upgrading-to-the-new-edit-ui"));
                        if (result == DialogResult.Cancel) return;
                    }
                }
            }

            try
            {
                cmbUpdateOptions.Visible = false;
                prgProgress.Visible = true;
                // Every non-download path ends in WDCancelException: a cancelled GUID prompt, a
                // cancelled file dialog, or an index outside 0 to 5. The catch below resets the
                // controls without showing a message.
                switch (cmbUpdateOptions.SelectedIndex)
                {
                    case 0: downloadUpdate(_buildPreAlpha, isWebApp, tempFilePath); break;
                    case 1: downloadUpdate(_buildAlpha, isWebApp, tempFilePath); break;
                    case 2: downloadUpdate(_buildBeta, isWebApp, tempFilePath); break;
                    case 3: downloadUpdate(_buildRelease, isWebApp, tempFilePath); break;
                    case 4:
                        frmInput input = new frmInput("Please provide the GUID of the update:", "");
                        if (input.ShowDialog(this) == DialogResult.OK)
                        {
                            // A malformed GUID throws a format exception here. The general catch
                            // shows that message.
                            Guid g = new Guid(input.Input);
                            downloadUpdateGuid(g,isWebApp, tempFilePath);
                        }

                        else throw new WDCancelException();
                        break;
                    case 5:
                        openFileDialog1.Title = "Please locate update file:";
                        openFileDialog1.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*";
                        if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                        {
                            if (!File.Exists(openFileDialog1.FileName))
                                throw new Exception("Unable to locate file:" + openFileDialog1.FileName);
                            else
                                tempFilePath = openFileDialog1.FileName;
                        }
                        else throw new WDCancelException();
                        break;
                    default:
                        throw new WDCancelException(); // nothing to update.
                }            
                string dbConnection = null;
                string dbProvider = null;
                string webConfigLocation = _siteRootPath + @"Web.config";
                if (!File.Exists(webConfigLocation)) throw new Exception("Unable to locate the \"web.config\" file. ");
                XmlDocument webConfig = new XmlDocument();
                webConfig.Load(webConfigLocation);
                // Scans every appSettings add element and keeps the last value seen for each key.
                // Both keys must be present, or the check after the loop throws.
                foreach (XmlNode node in webConfig.SelectNodes(@"configuration/appSettings/add"))
                {
                    if (node.Attributes["key"].Value == "TELTETEC.DbProvider")
                        dbProvider = node.Attributes["value"].Value;
                    else if (node.Attributes["key"].Value == "TELTETEC.DbConnectionString")
                        dbConnection = node.Attributes["value"].Value.Replace("~", _siteRootPath).Replace("\\\\", "\\");
                }
                if (dbConnection == null || dbProvider == null ) throw new Exception("Could not locate the TELTETEC.DbProvider and TELTETEC.DbConnectionString under appSettings in the \"web.config\" file. ");
                dao = new Data.DataAccessObject(dbConnection, dbProvider);
                _update = new SystemUpdateUtils(_siteRootPath, dao.DbProvider,false);
                _update.ProgressUpdate += new EventHandler<UpdateStatusInfo>(update_ProgressUpdate);
                // The buttons stay disabled while the worker runs. initiateControls turns them
                // back on after a failure or cancellation.
                btnUpdate.Enabled = false;
                btnInfo.Enabled = false;
                // From here the update runs on a pool thread and this handler returns at once.
                // Form controls are only touched through SetupUtils.OnFormThread.
                System.Threading.ThreadPool.QueueUserWorkItem((o) =>
                {
                    // True only when the site had no app-offline file before this run, so only a
                    // file that this run wrote is deleted afterwards, both on success and in the
                    // catch.
                    bool addedAppOffLineFile = !SystemUpdateUtils.WebSiteHasAppOfflineFile(_siteRootPath);
                    try
                    {
                        if (addedAppOffLineFile) SystemUpdateUtils.WriteAppOffLineFile(_siteRootPath);
                        _newFiles = new List<string>();
                        _deletedFiles = new List<string>();
                        // A false result leads to the else branch below, which resets the
                        // controls.
                        bool ok = _update.UpdateWebsite(tempFilePath, _newFiles, _deletedFiles);
                        if (addedAppOffLineFile) SystemUpdateUtils.DeleteAppOffLineFile(_siteRootPath);
                        if (ok)
                        {
                            // The controls and message boxes are used on the form's own thread.
                            SetupUtils.OnFormThread(this, delegate
                            {
                                lblCaption.Text = "Converting ontology file";
                                lblDescription.Text = "Please wait... ";
                                prgProgress.Value = 970;
                            });
                            bool isDefinitionConversion = false;
                            if (convertNewDefinitionFile(dao))
                            {                              
                                SetupUtils.OnFormThread(this, delegate { MessageBox.Show(this, "IMPORTANT, PLEASE READ THIS: " + Environment.NewLine + Environment.NewLine + "The update involved changes the to format of the Ontology file, " + Environment.NewLine + "and you must, MUST, regenerate code in the new Ontology plugin in" + Environment.NewLine + "Visual Studio before you can start the site." + Environment.NewLine + Environment.NewLine + "Open the file \"Content.definition\" at the site root " + Environment.NewLine + "after installing the plugin and click save once to regenerate." + Environment.NewLine + Environment.NewLine + "Install the plugin from this setup program", "Update complete", MessageBoxButtons.OK, MessageBoxIcon.Information); });
                                isDefinitionConversion = true;
                            }
                            // The worker hands the project file step to tmrModifyProjectFile_Tick
                            // on the UI thread and sleeps in 100 ms steps until that tick sets the
                            // completion flag. This includes the case where the user cancels the
                            // project file dialog.
                            if (isWebApp)
                            {
                                _showProjectFileDialog = true;
                                _showProjectFileDialogComplete = false;
                                while (!_showProjectFileDialogComplete) System.Threading.Thread.Sleep(100);                                
                            }
                            SetupUtils.OnFormThread(this, delegate
                            {
                                lblCaption.Text = "Update complete";
                                lblDescription.Text = "Please rebuild the solution in Visual Studio. ";
                                prgProgress.Value = 1000;
                                // When the definition-conversion message has already been shown,
                                // the messages below are skipped and the form simply closes.
                                if (!isDefinitionConversion)
                                {
                                    if (_update.RecommendFullRebuildAfterUpdate)
                                    {
                                        MessageBox.Show(this, "Important message:" + Environment.NewLine + Environment.NewLine + "PLEASE NOTE: The update involved changes to the code generation, " + Environment.NewLine + "so you must perform a Full Rebuild in the ontology module to " + Environment.NewLine + "regenerate code files after the update has completed.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    if (_existingBuild < _firstNet40Build)
                                    {
                                        MessageBox.Show(this, "Update completed successfully." + Environment.NewLine + Environment.NewLine + "PLEASE NOTE: The site is running .NET v3.5 or earlier. " + Environment.NewLine + Environment.NewLine + "Please upgrade this website to .NET 4.0 or later " + Environment.NewLine + "using Visual Studio and rebuild it. ", "Update completed successfully.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                    {
                                        MessageBox.Show(this, "Update completed successfully." + Environment.NewLine + Environment.NewLine + "Please rebuild the solution in Visual Studio. ", "Update Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                this.Close();
                            });
                        }
                        else
                        {
                            // Cancelled or not updated: the choice is offered again.
                            SetupUtils.OnFormThread(this, initiateControls);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Runs only when the exception came before the deletion in the try block,
                        // or from it.
                        if (addedAppOffLineFile) SystemUpdateUtils.DeleteAppOffLineFile(_siteRootPath);
                        SetupUtils.OnFormThread(this, delegate
                        {
                            MessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            initiateControls();
                        });
                    }
                });
            }
            catch (WDCancelException)
            {
                initiateControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                initiateControls();
            }
        }

        /// <summary>
        /// Edits the project file as plain text, ignoring case. For each deleted file it cuts out
        /// the whole Reference element whose HintPath names a removed .dll, a Compile element
        /// written with child elements, and a self-closing Content element. The file is written
        /// only when something was removed.
        /// </summary>
        private void deleteFilesFromProject(string projectPath, List<string> deletedFiles)
        {
            bool projectFileChanged = false;
            string project = File.ReadAllText(projectPath);

            foreach (string file in deletedFiles)
            {
                string relPath = getRelPath(projectPath, file);              
                if (Path.GetExtension(file).ToLower() == ".dll")
                {
                    string hintPath = "<HintPath>" + relPath + "</HintPath>";
                    int pos = project.IndexOf(hintPath, StringComparison.InvariantCultureIgnoreCase);
                    if (pos > 0)
                    {
                        // Searches back from the HintPath to the enclosing "<Reference" opening
                        // tag and forward to its "</Reference>", so the element is removed
                        // together with its other children.
                        int start = project.LastIndexOf("<Reference", pos, StringComparison.InvariantCultureIgnoreCase);
                        int end = project.IndexOf("</Reference>", pos, StringComparison.InvariantCultureIgnoreCase);
                        if (start > 0 && end > 0)
                        {
                            end += "</Reference>".Length;
                            project = project.Substring(0, start) + project.Substring(end);
                            projectFileChanged = true;
                        }
                    }
                }              
                // Only matches the form with child elements, which ends in "\">". A self-closing
                // Compile entry for the same path is left in place.
                string compileText = "<Compile Include=\"" + relPath + "\">";
                int compileStart = project.IndexOf(compileText, StringComparison.InvariantCultureIgnoreCase);
                if (compileStart > 0)
                {                   
                    int compileEnd = project.IndexOf("</Compile>", compileStart, StringComparison.InvariantCultureIgnoreCase);
                    if (compileEnd > 0)
                    {
                        project = project.Substring(0, compileStart) + project.Substring(compileEnd + "</Compile>".Length);
                        projectFileChanged = true;
                    }
                }
                string contentText = "<Content Include=\"" + relPath + "\" />";
                int contentStart = project.IndexOf(contentText, StringComparison.InvariantCultureIgnoreCase);
                if (contentStart > 0)
                {
                    project = project.Substring(0, contentStart) + project.Substring(contentStart + contentText.Length);
                    projectFileChanged = true;
                }
            }
            if (projectFileChanged)
            {
                File.WriteAllText(projectPath, project);
            }
        }

        /// <summary>
        /// Adds three Microsoft.Data references with HintPaths in dllFolder and removes the
        /// System.Data.Services and System.Data.Services.Client references. The document is saved
        /// only when at least one element was added or removed.
        /// </summary>
        private void odataV3Fix(string projectPath, string dllFolder)
        {
            if (!dllFolder.EndsWith("\\")) dllFolder += "\\";
            XmlDocument doc = new XmlDocument();
            doc.Load(projectPath);
            int changes = 0;
            ensureReference(doc, projectPath, "Microsoft.Data.OData, Version=5.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35, processorArchitecture=MSIL", dllFolder + "Microsoft.Data.OData.dll", ref changes);
            ensureReference(doc, projectPath, "Microsoft.Data.Services, Version=5.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35, processorArchitecture=MSIL", dllFolder + "Microsoft.Data.Services.dll", ref changes);
            ensureReference(doc, projectPath, "Microsoft.Data.Services.Client, Version=5.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35, processorArchitecture=MSIL", dllFolder + "Microsoft.Data.Services.Client.dll", ref changes);
            removeReference(doc, projectPath, "System.Data.Services", ref changes);
            removeReference(doc, projectPath, "System.Data.Services.Client", ref changes);
            if (changes > 0)
            {
                doc.Save(projectPath);
                // XmlDocument writes xmlns="" on elements made by CreateElement without a
                // namespace when their parent sits in the project's default namespace. Stripping
                // that text keeps the new Reference elements in the project namespace.
                File.WriteAllText(projectPath, File.ReadAllText(projectPath).Replace(" xmlns=\"\"", ""));
            }
        }

        /// <summary>
        /// Looks for a Reference whose Include exactly matches name in any ItemGroup. When there is
        /// none, it appends one to the first ItemGroup in document order, with SpecificVersion
        /// False and the HintPath when one is given, and increments changes.
        /// </summary>
        private void ensureReference(XmlDocument doc, string projectPath, string name, string hintPath, ref int changes)
        {
            bool exists = false;
            var groups = doc.GetElementsByTagName("ItemGroup");
            XmlElement group = null;
            // ToArray takes snapshots of the live node lists before the loops run.
            foreach (XmlElement el in groups.Cast<XmlElement>().ToArray())
            {
                if (group == null) group = el;
                foreach (XmlElement reference in el.GetElementsByTagName("Reference").Cast<XmlElement>().ToArray())
                {
                    if (reference.Attributes["Include"] != null && reference.Attributes["Include"].Value == name)
                    {
                        exists = true;
                    }
                }
            }
            if (!exists)
            {
                XmlElement el = doc.CreateElement("Reference");
                group.AppendChild(el);
                XmlAttribute attr = doc.CreateAttribute("Include");
                attr.Value = name;
                el.Attributes.Append(attr);
                if (hintPath != null)
                {
                    XmlElement spec = doc.CreateElement("SpecificVersion");
                    el.AppendChild(spec);
                    spec.InnerXml = "False";
                    XmlElement hp = doc.CreateElement("HintPath");
                    el.AppendChild(hp);
                    hp.InnerXml = hintPath;
                }
                changes++;
            }
        }

        private void removeReference(XmlDocument doc, string projectPath, string name, ref int changes)
        {
            var groups = doc.GetElementsByTagName("ItemGroup");
            // The node lists are copied with ToArray so that RemoveChild does not change the lists
            // being iterated. Every matching Reference is removed, and each removal adds one to
            // changes.
            foreach (XmlElement el in groups.Cast<XmlElement>().ToArray())
            {
                foreach (XmlElement reference in el.GetElementsByTagName("Reference").Cast<XmlElement>().ToArray())
                {
                    if (reference.Attributes["Include"] != null && reference.Attributes["Include"].Value == name)
                    {
                        el.RemoveChild(reference);
                        changes++;
                    }
                }
            }           
        }

        /// <summary>
        /// Builds new entries as text and inserts them right after the first "&lt;ItemGroup&gt;". A
        /// file is skipped when its path text already appears anywhere in the project. The project
        /// file is written on every call, even when nothing was added.
        /// </summary>
        private void addFilesToProject(string projectPath, List<string> newFiles)
        {
            string project = File.ReadAllText(projectPath);
            StringBuilder sb = new StringBuilder();
            foreach (string file in newFiles)
            {
                if (project.IndexOf(file, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    string ext = Path.GetExtension(file).ToLower();
                    string relPath = getRelPath(projectPath, file);                    
                    string fileName = Path.GetFileName(file);
                    // Listed extensions become Content entries. .master, .aspx and .ascx files
                    // also get .cs and .designer.cs Compile entries that depend on the page. For
                    // example, "Views\a.aspx" adds "Views\a.aspx.cs" and
                    // "Views\a.aspx.designer.cs". Files with any other extension are not added.
                    switch (ext)
                    {
                        case ".png":
                        case ".jpg":
                        case ".js":
                        case ".css":
                        case ".cshtml":
                        case ".gif":
                        case ".htm":
                        case ".html":
                        case ".swf":
                        case ".xml":
                        case ".txt":
                        case ".config":
                        case ".json":
                        case ".definition":
                            sb.AppendLine("    <Content Include=\"" + relPath + "\" />");
                            break;
                        default:
                            if (fileName.EndsWith(".master") || fileName.EndsWith(".aspx") || fileName.EndsWith(".ascx"))
                            {
                                sb.AppendLine("    <Compile Include=\"" + relPath + ".cs\">");
                                sb.AppendLine("      <DependentUpon>" + fileName + "</DependentUpon>");
                                sb.AppendLine("      <SubType>ASPXCodeBehind</SubType>");
                                sb.AppendLine("    </Compile>");
                                sb.AppendLine("    <Compile Include=\"" + relPath + ".designer.cs\">");
                                sb.AppendLine("      <DependentUpon>" + fileName + "</DependentUpon>");
                                sb.AppendLine("    </Compile>");
                                sb.AppendLine("    <Content Include=\"" + relPath + "\" />");
                            }
                            break;
                    }
                }
            }
            int pos = project.IndexOf("<ItemGroup>", StringComparison.InvariantCultureIgnoreCase) + "<ItemGroup>".Length;
            project = project.Substring(0, pos) + Environment.NewLine + sb.ToString() + project.Substring(pos);
            File.WriteAllText(projectPath, project);
        }

        /// <summary>
        /// Makes a path relative to the project file's folder by dropping that folder and one
        /// separator. For example, project "C:\site\site.csproj" and file "C:\site\css\a.css" give
        /// "css\a.css". A path outside that folder, such as a bare "packages.config", is returned
        /// unchanged.
        /// </summary>
        private string getRelPath(string projectFileLocation, string fileLocation)
        {
            string root = Path.GetDirectoryName(projectFileLocation);
            if (fileLocation.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return fileLocation.Substring(root.Length + 1);
            }
            return fileLocation;
        }

        /// <summary>
        /// Resets the form to its selection state. It runs from the constructor, after a
        /// cancellation or failure, and after an update that returned false.
        /// </summary>
        private void initiateControls()
        {
            string siteName = new DirectoryInfo(_siteRootPath).Name;
            // Names longer than 30 characters are cut to their first 30 characters and "..." is
            // added.
            if (siteName.Length > 30) siteName = siteName.Substring(0, 30) + "...";
            lblCaption.Text = "Current build of \"" + siteName + "\" is b" + _existingBuild.ToString();

            lblDescription.Text = "Please select update:";
            btnUpdate.Enabled = true;
            btnInfo.Enabled = true;
            cmbUpdateOptions.Visible = true;
            prgProgress.Visible = true;
        }

        private bool convertNewDefinitionFile(TELTETEC.Data.DataAccessObject dao)
        {
            return false;
        }

        void update_ProgressUpdate(object sender, UpdateStatusInfo e)
        {
            // Raised on the update's pool thread.
            SetupUtils.OnFormThread(this, delegate
            {
                lblCaption.Text = e.Caption;
                lblDescription.Text = e.Description;
                // ProgressInPercentage is scaled to the bar's Maximum of 1000. For example, 42.5
                // gives 425.
                prgProgress.Value = (int)Math.Round(e.ProgressInPercentage * 10);
                this.Refresh();
            });
        }

        private void cmbUpdateOptions_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel. This handler also asks a running
            // update to stop.
            if (_update != null)
                _update.CancelUpdate();
        }

        /// <summary>
        /// Runs on the UI thread, so the modal project dialog and the file edits happen there while
        /// the worker sleeps. The request flag is cleared before ShowDialog, because the timer
        /// keeps ticking inside the modal loop and would otherwise open a second dialog.
        /// </summary>
        private void tmrModifyProjectFile_Tick(object sender, EventArgs e)
        {
            if (_showProjectFileDialog)
            {
                _showProjectFileDialog = false;
                frmSelectProjectFile f = new frmSelectProjectFile(_siteRootPath);
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // Edit order: references first, then removal of deleted files, then addition
                    // of new files. Each step reads the file that the previous step saved.
                    odataV3Fix(f.SelectedProjectFile, "Bin");
                    deleteFilesFromProject(f.SelectedProjectFile, _deletedFiles);
                    addFilesToProject(f.SelectedProjectFile, _newFiles);

                    // The check is a case-insensitive search for the text anywhere in the project
                    // file. Passing the bare name makes addFilesToProject add a root-level Content
                    // entry for it.
                    if (!File.ReadAllText(f.SelectedProjectFile).ToLower().Contains("packages.config"))
                    {
                        addFilesToProject(f.SelectedProjectFile, new List<string>(new string[] { "packages.config" }));
                    }

                    string packFilePath = _siteRootPath + "packages.config";
                    // A default packages.config is written only when none exists. The ensurePack
                    // calls then set the version and target framework of these packages, for
                    // example changing Microsoft.Web.Infrastructure to "1.0.0".
                    if (!File.Exists(packFilePath)) File.WriteAllText(packFilePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<packages>\r\n  <package id=\"Microsoft.AspNet.Mvc\" version=\"5.1.2\" targetFramework=\"net451\" />\r\n  <package id=\"Microsoft.AspNet.Razor\" version=\"3.1.2\" targetFramework=\"net451\" />\r\n  <package id=\"Microsoft.AspNet.WebPages\" version=\"3.1.2\" targetFramework=\"net451\" />\r\n  <package id=\"Microsoft.Web.Infrastructure\" version=\"1.0.0.0\" targetFramework=\"net451\" />\r\n</packages>");
                    ensurePack(packFilePath, "Microsoft.AspNet.Mvc", "5.1.2", "net451");
                    ensurePack(packFilePath, "Microsoft.AspNet.Razor", "3.1.2", "net451");
                    ensurePack(packFilePath, "Microsoft.AspNet.WebPages", "3.1.2", "net451");
                    ensurePack(packFilePath, "Microsoft.Web.Infrastructure", "1.0.0", "net451");
                }                
                // Set even when the dialog is cancelled, so the waiting worker always resumes.
                _showProjectFileDialogComplete = true; 
            }            
        }

        /// <summary>
        /// Only updates existing package elements with a matching id and never adds a missing one.
        /// The file is saved on every call.
        /// </summary>
        private void ensurePack(string packFilePath, string id, string version, string targetFramework) {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(File.ReadAllText(packFilePath));
            foreach (XmlElement el in doc.GetElementsByTagName("package").Cast<XmlElement>().Where(e => e.HasAttribute("id") && e.Attributes["id"].Value == id))
            {
                el.SetAttribute("version", version);
                el.SetAttribute("targetFramework", targetFramework);
            }
            doc.Save(packFilePath);
        }

        private void FrmUpdateWebsite_Load(object sender, EventArgs e)
        {
        
        }
    }
       
}
