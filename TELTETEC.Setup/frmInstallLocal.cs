/*
 * Restores a backup archive into a local website folder, a database, or both, while a modal dialog
 * shows progress. The constructor collects login and restore options from other dialogs, builds
 * the controls and their handle, then queues restore on a thread pool thread. restoreNow expands
 * the content archive, then the database archive into App_Data\Temp. It then drops and recreates
 * tables from serialized actions, inserts every table's rows through restoreBackupTable, applies
 * the optional task and SSL switches, cleans up and rewrites Web.config. The worker writes
 * _success, _closingMessage and _errors for FormClosing to read, and the Cancel button sets
 * _cancelled for the worker to read; every control change goes through SetupUtils.OnFormThread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using TELTETEC.Common;
using TELTETEC.Data;
using TELTETEC.Data.Database;
using TELTETEC.Data.Query;
using TELTETEC.Engine.Property;
using TELTETEC.Engine.Workflow.Methods;

namespace TELTETEC
{
    public class frmInstallLocal : System.Windows.Forms.Form
    {
        private string _archivePath;
        /// <summary>
        /// Null means a content-only restore: every database step, the database archive and the
        /// Web.config update are skipped.
        /// </summary>
        private string _dbProvider;
        /// <summary>
        /// Passed to the data access object with "~" replaced by the website path, but written to
        /// Web.config unchanged.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Null means a database-only restore; otherwise this folder becomes the working folder and
        /// receives Web.config and the error log.
        /// </summary>
        private string _websitePath;
        /// <summary>
        /// Written on the dialog's thread and read by the worker between steps and by
        /// expander_Progress.
        /// </summary>
        private bool _cancelled;
        /// <summary>
        /// Both restore flags stay false for a new install, because the options dialog is then
        /// never shown.
        /// </summary>
        private bool _disableTasks;
        private bool _disableSSL;
        /// <summary>
        /// A fresh GUID-named folder beside the executable, used only when no website path is
        /// given; restoreNow deletes it as a whole at the end.
        /// </summary>
        private string _workingFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Guid.NewGuid().ToString());
        /// <summary>
        /// Both stay empty unless the login dialog returns OK; they are still written to
        /// Web.config, with the password encoded.
        /// </summary>
        private string _masterUsername = "";
        private string _masterPassword = "";
        private bool _newInstall;
        /// <summary>
        /// Set by the worker from restoreNow's result; FormClosing uses it to choose between the
        /// success, cancelled and error messages.
        /// </summary>
        private bool _success;
        /// <summary>
        /// Stays null when restoreNow returns false after a cancel, so FormClosing then shows only
        /// the cancelled message.
        /// </summary>
        private string _closingMessage;
        /// <summary>
        /// Holds one message per failed record insert; any entry makes FormClosing write a log
        /// file.
        /// </summary>
        private List<string> _errors = new List<string>();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar prgProgress;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDescription2;
        public frmInstallLocal(string archivePath, string dbProvider, string connectionString, string websitePath, bool newInstall)
        {
            _archivePath = archivePath;
            _dbProvider = dbProvider;
            _connectionString = connectionString;
            _websitePath = websitePath;
            _newInstall = newInstall;

            // Credentials are asked for only when both a website and a database are restored,
            // because only that path rewrites Web.config.
            if (_websitePath != null && dbProvider != null)
            {
                // do not restore the master password during an installation

                frmLoginDetails loginDetails = new frmLoginDetails();
                if (loginDetails.ShowDialog(this.Parent) == DialogResult.OK)
                {
                    _masterUsername = loginDetails.UserName;
                    _masterPassword = loginDetails.Password;
                }
            }

            // Both the result of this dialog and the way it was closed are ignored; its two flags
            // are read whatever the user did.
            if (!_newInstall && dbProvider != null)
            {
                // ask to disable background tasks while restoring 

                frmRestoreOptions restoreOptions = new frmRestoreOptions();
                restoreOptions.ShowDialog(this.Parent);
                _disableTasks = restoreOptions.DisableTasks;
                _disableSSL = restoreOptions.DisableSSL;
            }


            // The controls must exist before the handle is created and before the worker starts,
            // since the worker's first step sets the progress bar.
            InitializeComponent();
            // The handle is made on this thread, so the worker can hand its changes to the
            // controls over to it.
            CreateHandle();

            // begin restore

            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(delegate(object o)
            {
                // The constructor returns at once; the caller shows the dialog while this runs.
                restore();
            }));
        }
        private void frmInstallLocal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The log is written before any result message, so it is saved even when the later
            // dialogs start other programs.
            if (_errors.Count > 0)
            {
                // A database-only restore has no website folder: its log goes beside the archive.
                // The GUID keeps each run's log from overwriting an earlier one.
                string logFolder = _websitePath ?? Path.GetDirectoryName(Path.GetFullPath(_archivePath));
                MessageBox.Show(_errors.Count + " SQL error(s) occured during the restore. " + Environment.NewLine + Environment.NewLine +
                    "The error log was save to " + (_websitePath != null ? "the website root folder." : "the archive's folder."), "Warning.");
                // Entries are separated by a blank line.
                File.WriteAllText(Path.Combine(logFolder, "Restore errors " + Guid.NewGuid().ToString() + ".txt"),
                    string.Join(Environment.NewLine + Environment.NewLine, _errors));
            }

            if (_success)
            {
                // The after-install choice is offered only when both website and database were
                // restored; the other successful cases just show _closingMessage.
                if (_websitePath != null && _dbProvider != null)
                {
                    frmAfterWebDevInstall afterInstall = new frmAfterWebDevInstall();
                    afterInstall.ShowDialog(this);

                    // Shared by the Visual Studio and Browse choices below.
                    string[] projects = Directory.GetFiles(_websitePath, "*.csproj");

                    switch (afterInstall.Answer)
                    {
                        case AfterWebDevInstallAnswer.Close:

                            SetupUtils.Log("SetupExe", "CancelledRestoredInVisualStudio");
                            break;

                        case AfterWebDevInstallAnswer.VisualStudio:

                            SetupUtils.Log("SetupExe", "OpenRestoredInVisualStudio" + afterInstall.Version.ToString());

                            // An existing web application project is opened through the shell;
                            // otherwise a project file for the chosen Visual Studio version is
                            // created and opened.
                            if (projects.Length != 0 && SetupUtils.IsWebAppProject(_websitePath))
                                System.Diagnostics.Process.Start(projects[0]);
                            else
                                SetupUtils.CreateAndOpenProjectFile(_websitePath, afterInstall.Version);

                            break;

                        case AfterWebDevInstallAnswer.Browse:

                            // A web application project is opened here as well; otherwise a
                            // solution file is created. The development server is started in both
                            // cases.
                            if (projects.Length != 0 && SetupUtils.IsWebAppProject(_websitePath))
                            {
                                System.Diagnostics.Process.Start(projects[0]);
                            }
                            else
                            {
                                SetupUtils.CreateWebSiteSolutionFile(_websitePath, afterInstall.Version);
                            }

                            SetupUtils.Log("SetupExe", "BrowseRestoredWebsite");
                            SetupUtils.StartDevServer(_websitePath, true);

                            break;
                    }
                }
                else
                {
                    MessageBox.Show(_closingMessage, "Restored complete");
                }
            }
            else if (_cancelled)
            {
                MessageBox.Show("The operation was cancelled", "Restore ended");
            }
            else if (_closingMessage != null)
            {
                // Reached when restoreNow threw: the message is the exception's text.
                MessageBox.Show(_closingMessage, "Restored error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Sets a flag and closes the dialog; the worker checks the flag between steps, so work
            // already started finishes before the restore stops.
            _cancelled = true;
            // The button stays disabled until the dialog closes, so a second click cannot log the
            // cancel again.
            btnCancel.Text = "Cancelling..";
            btnCancel.Enabled = false;
            SetupUtils.Log("Setup", "Cancelled");
            // Set after the flag: Mono closes a modal form (FormClosing) as soon as its result is set.
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Runs on the pool thread and turns every result, including exceptions, into
        /// _closingMessage for FormClosing to show. The controls are changed on the dialog's own
        /// thread, so the work goes on as that thread runs the dialog.
        /// </summary>
        private void restore()
        {
            // Any exception from restoreNow, including a missing archive file or a failed table
            // creation, ends here and becomes the message FormClosing shows.
            try
            {
                _success = restoreNow();
                if (_success)
                {
                    // Example: a database-only restore (_websitePath null, _dbProvider set) gets
                    // "Database restore completed succesfully".
                    if (_dbProvider == null)
                    {
                        _closingMessage = "All content files restored succesfully";
                    }
                    else if (_websitePath == null)
                    {
                        _closingMessage = "Database restore completed succesfully";
                    }
                    else
                    {
                        _closingMessage = "Website restore completed succesfully";
                    }
                }
            }
            catch (Exception ex)
            {
                _closingMessage = ex.Message;
            }

            // After a cancel the Cancel button has closed the dialog already (FormClosing showed
            // the cancelled message). Otherwise the result is set and the form closed on its own
            // thread, where FormClosing's dialogs can run (setting the result closes a modal form).
            MethodInvoker close = delegate { if (_success) DialogResult = DialogResult.OK; else Close(); };
            // A false result without a cancel only happens through an exception, so Close() is
            // reached with _closingMessage holding that exception's text.
            if (!_cancelled) SetupUtils.OnFormThread(this, close);
        }
        private bool restoreNow()
        {
            // The bar runs from 0 to 1000: extraction takes 0 to 100 (or all of it for a
            // content-only restore), table deletes 100 to 300, table creation 300 to 600 and
            // record inserts 600 to 1000.
            SetupUtils.OnFormThread(this, delegate { prgProgress.Minimum = 0; prgProgress.Maximum = 1000; });

            #region Extract files

            SetupUtils.OnFormThread(this, delegate
            {
                if (_websitePath == null)
                    lblCaption.Text = "Restoring database...";
                else
                    lblCaption.Text = "Restoring website...";

                lblDescription.Text = "Extracting files...";
            });

            ArchiveExpander expander = new ArchiveExpander();

            // process the content archive
            if (_websitePath != null)
                _workingFolder = _websitePath;

            // Only this first expander reports progress; the database archive expander below has
            // no handler, so the bar does not move while it runs.
            expander.Progress += new EventHandler<ArchiveExpander.ProgressArgs>(expander_Progress);
            // The content archive also holds App_Data\TELTETEC_Database.archive, which is expanded in
            // the next step.
            expander.Expand(_archivePath, _workingFolder);

            // expander_Progress may have stopped the expansion part way, so the half-expanded
            // content is left as it is and the restore ends here.
            if (_cancelled) return false;

            expander = new ArchiveExpander();

            // process the memory archive
            string databaseArchivePath = _workingFolder + @"\App_Data\TELTETEC_Database.archive";

            #endregion


            #region Restore database

            if (_dbProvider != null)
            {
                // the memory archive was extracted with the content archive

                // restore the database file
                // extract to temp first
                string databaseTempPath = _workingFolder + @"\App_Data\Temp\";
                // Clears files left by an earlier run, since the steps below pick files by
                // extension from this folder and take the first match.
                if (Directory.Exists(databaseTempPath)) Directory.Delete(databaseTempPath, true);
                expander.Expand(databaseArchivePath, _workingFolder + @"\App_Data\Temp\");

                if (_cancelled) return false;

                // recover metadata and data

                SetupUtils.OnFormThread(this, delegate { lblDescription2.Text = ""; lblDescription.Text = "Preparing database..."; });

                // The first *.count file holds the total record count used as the denominator for
                // insert progress; with no such file the [0] index throws and the restore ends
                // with that message.
                int totalRecordCount = int.Parse(File.ReadAllText(Directory.GetFiles(_workingFolder + @"\App_Data\Temp\", "*.count")[0]));

                string connectionString = _connectionString;

                if (_websitePath != null)
                {
                    // Example: with a website path of C:\site, "Data Source=~\App_Data\db" becomes
                    // "Data Source=C:\site\App_Data\db".
                    connectionString = connectionString.Replace("~", _websitePath);
                }

                DataAccessObject dao = new DataAccessObject(connectionString, _dbProvider);
                // The .def file holds the create actions and the .deldef file the delete actions,
                // each a serialized list applied one action at a time.
                List<DbAction> addActions = Utils.DeSerialize<List<DbAction>>(File.ReadAllBytes(Directory.GetFiles(_workingFolder + @"\App_Data\Temp\", "*.def")[0]));
                List<DbAction> deleteActions = Utils.DeSerialize<List<DbAction>>(File.ReadAllBytes(Directory.GetFiles(_workingFolder + @"\App_Data\Temp\", "*.deldef")[0]));

                // delete all existing tables

                SetupUtils.OnFormThread(this, delegate { lblDescription.Text = "Deleting old tables..."; });

                int currentCount = 0;

                // Each delete runs alone and its failure is ignored, so one table that cannot be
                // dropped does not stop the others.
                foreach (DbAction deleteAction in deleteActions)
                {
                    currentCount += 1;
                    SetupUtils.OnFormThread(this, delegate { lblDescription2.Text = "Deleting table " + currentCount + " of " + deleteActions.Count; });

                    if (_cancelled) return false;

                    // Example: the 3rd of 10 deletes puts the bar at 100 + 200 × 0.3 = 160.
                    SetupUtils.OnFormThread(this, delegate { prgProgress.Value = 100 + (int)(200d * ((double)currentCount / (double)deleteActions.Count)); });
                    try { dao.DbProvider.UpdateDatabase(new List<DbAction>(new DbAction[] { deleteAction })); }
                    catch { }
                }

                // create all tables

                SetupUtils.OnFormThread(this, delegate { lblDescription2.Text = ""; lblDescription.Text = "Creating tables..."; });

                currentCount = 0;

                // Unlike the deletes, a failing create is not caught and ends the whole restore
                // through restore's catch.
                foreach (DbAction addAction in addActions)
                {
                    currentCount += 1;
                    if (_cancelled) return false;
                    SetupUtils.OnFormThread(this, delegate
                    {
                        lblDescription2.Text = "Creating field " + currentCount + " of " + addActions.Count;
                        // Example: the 5th of 10 actions gives 300 + 300 × 0.5 = 450.
                        prgProgress.Value = 300 + (int)(300d * ((double)currentCount / (double)addActions.Count));
                    });
                    dao.DbProvider.UpdateDatabase(new List<DbAction>(new DbAction[] { addAction }));
                }

                // restore all records

                SetupUtils.OnFormThread(this, delegate { lblDescription2.Text = ""; lblDescription.Text = "Inserting records..."; });

                currentCount = 0;

                // Only files whose extension parses as an integer are table files; the .count,
                // .def and .deldef files are skipped by that test.
                foreach (string tableFile in Directory.GetFiles(_workingFolder + @"\App_Data\Temp\"))
                {
                    if (_cancelled) return false;

                    if (int.TryParse(System.IO.Path.GetExtension(tableFile).Substring(1), out _))
                    {
                        // currentCount is passed by reference so the record count keeps running
                        // across tables and the bar keeps moving toward 1000.
                        restoreBackupTable(Utils.DeSerialize<BackupTable>(File.ReadAllBytes(tableFile)), dao, totalRecordCount, ref currentCount, _errors);
                    }
                }

                SetupUtils.OnFormThread(this, delegate { lblDescription2.Text = ""; });

                // disable scheduled tasks

                if (_disableTasks)
                {
                    try
                    {
                        // The update has no condition, so every row of this table gets enabled set
                        // to false; any failure is ignored.
                        TELTETEC.Data.Query.SqlTable sqlTable = new TELTETEC.Data.Query.SqlTable("native_scheduled_task");
                        TELTETEC.Data.Query.SqlFieldBoolean sqlFieldBoolean = new TELTETEC.Data.Query.SqlFieldBoolean("enabled", sqlTable);
                        TELTETEC.Data.Query.SqlQuery sqlQuery = new TELTETEC.Data.Query.SqlQuery(dao);
                        sqlQuery.Update(sqlTable);
                        sqlQuery.Set(sqlFieldBoolean, false);
                        sqlQuery.ExecuteNonQuery();
                    }
                    catch { }
                }


                // disable ssl

                if (_disableSSL)
                {
                    try
                    {
                        // Sets edit_mode_use_ssl to false in every row of this table; any failure
                        // is ignored.
                        TELTETEC.Data.Query.SqlTable sqlTable = new TELTETEC.Data.Query.SqlTable("native_installation");
                        TELTETEC.Data.Query.SqlFieldBoolean sqlFieldBoolean = new TELTETEC.Data.Query.SqlFieldBoolean("edit_mode_use_ssl", sqlTable);
                        TELTETEC.Data.Query.SqlQuery sqlQuery = new TELTETEC.Data.Query.SqlQuery(dao);
                        sqlQuery.Update(sqlTable);
                        sqlQuery.Set(sqlFieldBoolean, false);
                        sqlQuery.ExecuteNonQuery();
                    }
                    catch { }
                }
            }
            #endregion

            // delete the tempory database folder

            if (_websitePath == null)
            {
                // A database-only restore removes its whole GUID folder; a website restore keeps
                // the extracted content and removes only App_Data\Temp.
                try { if (Directory.Exists(_workingFolder)) Directory.Delete(_workingFolder, true); }
                catch { }
            }
            else
            {
                try { if (Directory.Exists(_workingFolder + @"\App_Data\Temp\")) Directory.Delete(_workingFolder + @"\App_Data\Temp\", true); }
                catch { }
            }


            if (_cancelled) return false;

            // update the web.config

            if (_websitePath != null && !_cancelled && _dbProvider != null)
            {
                string webConfigPath = _websitePath + "\\Web.config";
                // A missing Web.config is created from an embedded template, picked by whether the
                // folder holds a web application project.
                if (!File.Exists(webConfigPath))
                {
                    if (SetupUtils.IsWebAppProject(_websitePath))
                    {
                        File.WriteAllText(webConfigPath, Utils.GetResourceString("TELTETEC.Resources.WebApp.config"));
                    }
                    else
                    {
                        File.WriteAllText(webConfigPath, Utils.GetResourceString("TELTETEC.Resources.Web.config"));
                    }
                }

                XmlDocument config = new XmlDocument();
                config.LoadXml(File.ReadAllText(webConfigPath));
                // changeConfigValue changes only keys that already exist in appSettings, so the
                // template or existing file must hold these four keys.
                changeConfigValue(config, "TELTETEC.DbProvider", _dbProvider);
                changeConfigValue(config, "TELTETEC.DbConnectionString", _connectionString);

                changeConfigValue(config, "TELTETEC.MasterUsername", _masterUsername);
                // The password is stored encoded with triple protection, never as plain text; an
                // empty password is encoded too.
                string encodedPassword = new PasswordPropertyValue().Set(_masterPassword, PasswordProtection.Triple).GetInternalValue();
                changeConfigValue(config, "TELTETEC.MasterPassword", encodedPassword);


                // The document is saved through an indented UTF-8 writer into memory and the
                // resulting text replaces the file.
                MemoryStream stream = new MemoryStream();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8);
                xmlTextWriter.Formatting = Formatting.Indented;
                config.Save(xmlTextWriter);
                File.WriteAllText(webConfigPath, Encoding.UTF8.GetString(stream.ToArray()));
            }

            SetupUtils.Log("Setup", "Completed");

            return true;
        }
        /// <summary>
        /// Raised by the content-archive expander on the worker thread during Expand.
        /// </summary>
        private void expander_Progress(object sender, TELTETEC.Common.ArchiveExpander.ProgressArgs e)
        {
            // update progress bar (the expander raises this on the restore's pool thread)

            SetupUtils.OnFormThread(this, delegate
            {
                prgProgress.Value = (int)Math.Round(e.EstimatedProgressInPercentage);

                if (_dbProvider == null)
                {
                    // For a content-only restore the percentage is scaled to fill the whole 0 to
                    // 1000 bar, e.g. 42.6 becomes 43 and then 430; with a database it fills only 0
                    // to 100.
                    prgProgress.Value = prgProgress.Value * 10;
                }

                lblDescription2.Text = e.Current.ToString() + " of " + e.FileCount.ToString() + " files. " +
                  Utils.GetByteSizeString(e.BytesExpanded) + " of " + Utils.GetByteSizeString(e.BytesToExpand);
            });

            // handle cancel

            if (_cancelled)
            {
                // Asks the expander to stop, which lets Expand return before restoreNow's next
                // cancel check.
                e.Cancel();
            }
                
        }
        /// <summary>
        /// Inserts one table's rows in transactions of up to 101 rows each and records every
        /// failing insert in errors; currentCount and totalCount drive the 600 to 1000 part of the
        /// bar.
        /// </summary>
        private void restoreBackupTable(BackupTable bkup, DataAccessObject dao, int totalCount, ref int currentCount, List<string> errors)
        {
            SqlTable sqlTable = new SqlTable(bkup.TableName);

            int updatePageCount = 0;
            SqlTransaction sqlTransaction;
            int transactionRecordCount = 0;
            sqlTransaction = new SqlTransaction(dao);
            bool useTransactions = true;

            // A batch ends when the count exceeds this value, so each transaction holds 101 rows,
            // or fewer at the table's end.
            int transactionRecordMaximum = 100;

            // Index of the first row in the open transaction, the point a failed commit rewinds
            // to.
            int transactionStartRecord = 0;
            int i = 0;
            while (i < bkup.Data.Count)
            {
                object[] row = bkup.Data[i];

                currentCount += 1;

                updatePageCount += 1;
                // update the screen every 17 records
                if (updatePageCount > 17)
                {
                    // Cancellation is checked only on these screen updates; returning here leaves
                    // the open transaction uncommitted.
                    if (_cancelled) return;
                    // Copied so the queued update shows the count at this moment rather than a
                    // later value of the ref parameter.
                    int count = currentCount;
                    SetupUtils.OnFormThread(this, delegate
                    {
                        lblDescription2.Text = "Inserting record " + count.ToString() + " of " + totalCount.ToString() + " in " + bkup.TableName;
                        // Example: record 250 of 1000 puts the bar at 600 + 400 × 0.25 = 700.
                        prgProgress.Value = 600 + (int)(400d * ((double)count / (double)totalCount));
                    });
                    updatePageCount = 0;
                }

                // perform the actual insert
                SqlQuery sqlQuery;
                if (useTransactions)
                {
                    sqlQuery = new SqlQuery(sqlTransaction);
                }
                else
                {
                    sqlQuery = new SqlQuery(dao);
                }

                sqlQuery.Insert(sqlTable);

                int fieldIndex = -1;
                // Each value's position selects its type in FieldTypes and its column in
                // FieldNames; a type not listed in the switch adds no value for that column.
                foreach (object field in row)
                {
                    fieldIndex += 1;

                    switch ((TELTETEC.Common.DataValueType)bkup.FieldTypes[fieldIndex])
                    {
                        case TELTETEC.Common.DataValueType.BooleanField:
                            sqlQuery.Values(new SqlFieldBoolean(bkup.FieldNames[fieldIndex], sqlTable), (bool)field);
                            break;
                        case TELTETEC.Common.DataValueType.DateTimeField:
                            DateTime v = (DateTime)field;

                            // MS SQL cannot convert datetimes older than year 1753
                            // the min timestamp is replaced with the lowest allowed value
                            if (v < Utils.DateTimeNull || v.Year > 9999)
                                sqlQuery.Values(new SqlFieldDateTime(bkup.FieldNames[fieldIndex], sqlTable), Utils.DateTimeNull);
                            else
                                sqlQuery.Values(new SqlFieldDateTime(bkup.FieldNames[fieldIndex], sqlTable), v);
                            break;
                        case TELTETEC.Common.DataValueType.DoubleField:
                            sqlQuery.Values(new SqlFieldFloat(bkup.FieldNames[fieldIndex], sqlTable), (double)field);
                            break;
                        case TELTETEC.Common.DataValueType.IntField:
                            sqlQuery.Values(new SqlFieldInteger(bkup.FieldNames[fieldIndex], sqlTable), (int)field);
                            break;
                        case TELTETEC.Common.DataValueType.ShortStringField:
                            sqlQuery.Values(new SqlFieldShortString(bkup.FieldNames[fieldIndex], sqlTable), (string)field);
                            break;
                        case TELTETEC.Common.DataValueType.LongStringField:
                            sqlQuery.Values(new SqlFieldLongString(bkup.FieldNames[fieldIndex], sqlTable), (string)field);
                            break;
                    }
                }

                try
                {
                    // A failing insert is recorded and the next row still runs, inside the same
                    // transaction if one is open.
                    sqlQuery.ExecuteNonQuery();
                }
                catch (Exception ee)
                {
                    errors.Add(ee.Message);
                }

                transactionRecordCount += 1;
                i += 1;

                // Example: after the 101st row of a batch, or after the table's last row, the
                // batch is committed or, after a replay, transactions are switched back on.
                if ((transactionRecordCount > transactionRecordMaximum) || (i >= bkup.Data.Count))
                {
                    transactionRecordCount = 0;
                    if (useTransactions)
                    {
                        try
                        {
                            sqlTransaction.Commit();
                        }
                        catch
                        {
                            // A failed commit rewinds to the batch start and replays those rows
                            // without a transaction, so one bad row no longer blocks the others.
                            // The replayed rows are counted once only.
                            useTransactions = false;
                            // Example: a batch starting at row 202 fails at i = 303, so 101 is
                            // taken off currentCount and rows 202 to 302 are inserted again one by
                            // one.
                            currentCount -= i - transactionStartRecord;
                            i = transactionStartRecord;
                        }
                    }
                    else
                    {
                        // The replayed batch ran without a transaction; the next batch uses one
                        // again.
                        useTransactions = true;
                    }

                    if (useTransactions)
                    {
                        sqlTransaction = new SqlTransaction(dao);
                        // The new transaction starts at the current row, which is the next row to
                        // insert or, after a failed commit, the rewound start.
                        transactionStartRecord = i;
                    }
                }
            }
        }


        /// <summary>
        /// Looks at every appSettings element and sets the value attribute of each add element
        /// whose key matches exactly; a key that is not present is not added.
        /// </summary>
        private void changeConfigValue(XmlDocument content, string key, string value)
        {
            foreach (XmlNode appSettings in content.GetElementsByTagName("appSettings"))
            {
                foreach (XmlNode node in appSettings.ChildNodes)
                {
                    if (node.Name == "add")
                    {
                        if (node.Attributes["key"].InnerText == key)
                        {
                            node.Attributes["value"].InnerText = value;
                        }
                    }
                }
            }
        }

        private void frmInstallLocal_Load(object sender, EventArgs e)
        {
            // Brings the progress dialog to the front when it is first shown.
            this.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// label1 is a white block placed partly off the form to make a white header behind
        /// lblCaption, and lblLine is a 1-pixel divider under it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInstallLocal));
            this.btnCancel = new System.Windows.Forms.Button();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDescription2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(400, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 40);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new System.Drawing.Point(32, 112);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(472, 16);
            this.prgProgress.TabIndex = 44;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(32, 64);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(472, 16);
            this.lblDescription.TabIndex = 43;
            this.lblDescription.Text = "Please wait...";
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.White;
            this.lblCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(32, 16);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(215, 18);
            this.lblCaption.TabIndex = 42;
            this.lblCaption.Text = "Extracting, please wait...";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.DarkGray;
            this.lblLine.Location = new System.Drawing.Point(0, 48);
            this.lblLine.Margin = new System.Windows.Forms.Padding(41, 30, 41, 30);
            this.lblLine.Name = "lblLine";
            this.lblLine.Padding = new System.Windows.Forms.Padding(41, 30, 41, 30);
            this.lblLine.Size = new System.Drawing.Size(962, 1);
            this.lblLine.TabIndex = 41;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(-37, -144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(859, 192);
            this.label1.TabIndex = 40;
            // 
            // lblDescription2
            // 
            this.lblDescription2.Location = new System.Drawing.Point(32, 88);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(472, 16);
            this.lblDescription2.TabIndex = 46;
            // 
            // frmInstallLocal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 200);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.prgProgress);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDescription2);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmInstallLocal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restoring website";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInstallLocal_FormClosing);
            this.Load += new System.EventHandler(this.frmInstallLocal_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
