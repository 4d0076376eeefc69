/*
 * Windows Forms dialog that collects database connection settings for SQL Server, SQL Server
 * Express, PostgreSQL or MySQL and checks them by opening a real connection. Each radio-button
 * handler shows or hides groups of fields and then calls updateLayout, which re-stacks the visible
 * groups, shrinks the form and calls updateButtonStatus; every text field change also calls
 * updateButtonStatus. Ok and Test are enabled only while GetConnectionString returns non-null, and
 * both run test, which for SQL Express first builds and caches the connection string. Field values
 * are read from the registry on Load and written back on FormClosing, with username, password and
 * typed connection string passed through SetupUtils encryption. Callers read GetConnectionString
 * and GetDatabaseProvider once the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TELTETEC.Definition.Setup;
using TELTETEC.Data;
namespace TELTETEC
{
	public class frmDbConnection : Form
	{

        /// <summary>
        /// Used only on Load to align the top edge with the opening window; may be null.
        /// </summary>
        private Form _opener;
		  /// <summary>
		  /// Must be set before the form loads to take effect there: when set, Load rejects a
		  /// folder that already has subfolders, SQL Express uses a fixed path under it, and test
		  /// replaces "~" in the file path with it.
		  /// </summary>
		  public string WebsitePath;

        /// <summary>
        /// Design-time Top of each stacked control, captured on the first updateLayout call.
        /// Controls are added top to bottom because the shift collected from hidden controls is
        /// applied to every control visited after them.
        /// </summary>
        private Dictionary<Control, int> _groupPos;
        /// <summary>
        /// Form height with every group shown; updateLayout subtracts the space of hidden groups
        /// from this value.
        /// </summary>
        private int _formHeight;
        private IContainer components;
        private Label lblCaption;
        private Label lblLine;
        private Label label1;
        private GroupBox pnlDatabase;
        private GroupBox pnlInputMode;
        private Button btnTest;
        private Button btnCancel;
        private RadioButton rdbDbMySQL;
        private RadioButton rdbDbPostgres;
        private RadioButton rdbDbSQL;
        private RadioButton rdbDbSQLExpress;
        private RadioButton rdbInputGenerate;
        private RadioButton rdbInputType;
        private GroupBox pnlCnnString;
        private TextBox txtCnnString;
        private GroupBox pnlAuthentication;
        private RadioButton rdbAutIntegrated;
        private RadioButton rdbAutUserAndPass;
        private GroupBox pnlCredentials;
        private Label label3;
        private Label label2;
        private TextBox txtCredUsername;
        private TextBox txtCredPassword;
        private GroupBox pnlServerAndDatabaseName;
        private Label label4;
        private Label label5;
        private TextBox txtNameServer;
        private TextBox txtNameDatabase;
        private GroupBox pnlFilePath;
        private TextBox txtFilePath;
        private SaveFileDialog dlgSaveDb;
        private Button btnBrowse;
        private Button btnOk;
        private string _sqlExpressCnnString = "";
        /// <summary>
        /// The opener is kept for Load; nothing else is read from it.
        /// </summary>
        public frmDbConnection(Form opener)
        {
            InitializeComponent();
            _opener = opener;
            this.Focus();

        }

        /// <summary>
        /// Lays out the form before restoring fields; each restored Text fires its TextChanged
        /// handler, so button states are rechecked while the values come in.
        /// </summary>
        private void frmDbConnection_Load(object sender, EventArgs e)
        {
            if (_opener != null) { 
                this.Top = _opener.Top;
            }
            updateLayout();

            // The key is built from the machine name, the OS version string and a fixed suffix, so
            // values saved on another machine or OS version use a different key. Missing entries
            // default to an empty string before decryption.
            txtCredUsername.Text = SetupUtils.Decrypt(SetupUtils.GetRegValue<string>("frmDbConnect_txtCredUsername", ""), Environment.MachineName + Environment.OSVersion.VersionString + "KEY_SUFFIX_PLACEHOLDER");
            txtCredPassword.Text = SetupUtils.Decrypt(SetupUtils.GetRegValue<string>("frmDbConnect_txtCredPassword", ""), Environment.MachineName + Environment.OSVersion.VersionString + "KEY_SUFFIX_PLACEHOLDER");
            txtCnnString.Text = SetupUtils.Decrypt(SetupUtils.GetRegValue<string>("frmDbConnect_txtCnnString", ""), Environment.MachineName + Environment.OSVersion.VersionString + "KEY_SUFFIX_PLACEHOLDER");
            txtFilePath.Text = SetupUtils.GetRegValue<string>("frmDbConnect_txtFilePath", "");
            txtNameServer.Text = SetupUtils.GetRegValue<string>("frmDbConnect_txtNameServer", "");
            txtNameDatabase.Text = SetupUtils.GetRegValue<string>("frmDbConnect_txtNameDatabase", "");

				// Moves the form 40 pixels below the position set above.
				Location = new Point(Location.X, Location.Y + 40);


            // Only subfolders count here; a folder holding just files passes. Closing from Load
            // still raises FormClosing, which saves the restored fields.
            if (WebsitePath != null && Directory.Exists(WebsitePath) && Directory.GetDirectories(WebsitePath).Length>0)
            {
                MessageBox.Show("Sorry, you cannot place your website here, the folder must be empty. ", "Installation ended", MessageBoxButtons.OK, MessageBoxIcon.Information);
                 this.Close();
            }


        }


        /// <summary>
        /// Adjust all control to make sure all visible controls are fine
        /// </summary>
        private void updateLayout()
        {
            // Positions are captured once; later calls start again from the stored design values,
            // so repeated calls do not add up their shifts.
            if (_groupPos == null)
            {
                _groupPos = new Dictionary<Control, int>();
                _groupPos.Add(pnlDatabase, pnlDatabase.Top);
                _groupPos.Add(pnlInputMode, pnlInputMode.Top);
                _groupPos.Add(pnlCnnString, pnlCnnString.Top);
                _groupPos.Add(pnlAuthentication, pnlAuthentication.Top);
                _groupPos.Add(pnlServerAndDatabaseName, pnlServerAndDatabaseName.Top);
                _groupPos.Add(pnlCredentials, pnlCredentials.Top);
                _groupPos.Add(pnlFilePath, pnlFilePath.Top);
                _groupPos.Add(btnTest, btnTest.Top);
                _groupPos.Add(btnOk, btnOk.Top);
                _groupPos.Add(btnCancel, btnCancel.Top);
                _formHeight = this.Height;
            }

            int groupsHeight = 0;
            foreach (Control group in _groupPos.Keys)
            {
                group.Top = _groupPos[group];
            }

            // Each hidden control adds its height plus a 6-pixel gap to the shift for the controls
            // below it. Example: SQL Server picked with only Input mode shown hides the connection
            // string (63), authentication (72), names (67), credentials (67) and file path (79)
            // groups, a shift of 378, so btnTest moves from 658 to 280 and the form is 378 pixels
            // shorter.
            foreach (Control group in _groupPos.Keys)
            {
                if (group.Visible)
                {
                    group.Top = group.Top - groupsHeight;
                }
                else
                {
                    groupsHeight = groupsHeight + group.Height + 6;
                }
            }

            this.Height = _formHeight - groupsHeight;
            updateButtonStatus();
        }

        /// <summary>
        /// Null from GetConnectionString means required input is missing. SQL Express returns an
        /// empty string, not null, before test has run, so a file path alone enables both buttons.
        /// </summary>
        private void updateButtonStatus()
        {
            string cnn = GetConnectionString();
            btnOk.Enabled = cnn != null;
            btnTest.Enabled = cnn != null;
        }


        /// <summary>
        /// Returns null when no engine is chosen or a required field is empty, otherwise the
        /// connection string built from the fields or typed in by the user. Field values are
        /// inserted as typed.
        /// </summary>
        public string GetConnectionString()
        {
            string connectionString = "";
            if (rdbDbMySQL.Checked)
            {
                if (rdbInputGenerate.Checked)
                {
                    // The password may be empty for MySQL and PostgreSQL; server, user and
                    // database may not.
                    if (txtNameServer.Text.Length == 0 ||txtCredUsername.Text.Length== 0 || txtNameDatabase.Text.Length == 0)
                        return null;
                    // Example: server db1, user app, empty password and database shop give
                    // "Server=db1;User Id=app;Password=;Database=shop;".
                    connectionString = "Server=" + txtNameServer.Text + ";";
                    connectionString += "User Id=" + txtCredUsername.Text + ";";
                    connectionString += "Password=" + txtCredPassword.Text + ";";
                    connectionString += "Database=" + txtNameDatabase.Text + ";";
                }
                else
                {
                    if (txtCnnString.Text.Length == 0)
                        return null;
                    connectionString = txtCnnString.Text;
                }
            }
            else if (rdbDbPostgres.Checked)
            {

                if (rdbInputGenerate.Checked)
                {
                    if (txtNameServer.Text.Length == 0 || txtCredUsername.Text.Length == 0 || txtNameDatabase.Text.Length == 0)
                        return null;
                    connectionString = "Server=" + txtNameServer.Text + ";";
                    connectionString += "User Id=" + txtCredUsername.Text + ";";
                    connectionString += "Password=" + txtCredPassword.Text + ";";
                    connectionString += "Database=" + txtNameDatabase.Text + ";";

                }
                else
                {
                    if (txtCnnString.Text.Length == 0)
                        return null;
                    connectionString = txtCnnString.Text;
                }

            }
            else if (rdbDbSQLExpress.Checked)
            {
                // For SQL Express only the file path is required. The string returned is the one
                // cached by test, which stays empty until test has run.
                if (txtFilePath.Text.Length == 0)
                    return null;
               connectionString = _sqlExpressCnnString;


            }
            else if (rdbDbSQL.Checked)
            {

                // Server and database names are not checked for SQL Server. Unless Integrated
                // security is checked, the else branch requires username and password, and this
                // includes the state right after generate mode is picked, when both authentication
                // buttons have just been cleared.
                if (rdbInputGenerate.Checked)
                {
                    // Example with Integrated security: "Data Source=srv; Initial Catalog=db;
                    // Integrated Security=SSPI; ".
                    connectionString = "Data Source=" + txtNameServer.Text  + "; ";
                    connectionString += "Initial Catalog=" + txtNameDatabase.Text + "; ";
                    if (rdbAutIntegrated.Checked)
                    {
                        connectionString += "Integrated Security=SSPI; ";
                    }
                    else
                    {
                        if (txtCredUsername.Text.Length == 0 || txtCredPassword.Text.Length == 0)
                            return null;
                        // Only this branch trims the username and password.
                        connectionString += "User Id=" + txtCredUsername.Text.Trim() + "; ";
                        connectionString += "Password=" + txtCredPassword.Text.Trim() + "; ";
                    }
                }
                else
                {
                    if (txtCnnString.Text.Length == 0)
                        return null;
                    connectionString = txtCnnString.Text;
                }
            }
            else
                return null;
            return connectionString;
        }

        /// <summary>
        /// SQL Server, SQL Server Express and the state where no engine is chosen all map to
        /// "SqlServer".
        /// </summary>
        public string GetDatabaseProvider()
        {
            if (rdbDbMySQL.Checked)
                return "MySql";

            if (rdbDbPostgres.Checked)
                return "Postgres";
 
            return "SqlServer";
        }


        /// <summary>
        /// CheckedChanged fires when a button is checked and also when it is unchecked, and these
        /// handlers set visibility without reading Checked. Clearing the sub-choices below can
        /// raise their own handlers before updateLayout runs.
        /// </summary>
        private void rdbDbSQL_CheckedChanged(object sender, EventArgs e)
        {
            pnlInputMode.Visible = true;
            pnlCnnString.Visible = false;
            pnlAuthentication.Visible = false;
            pnlCredentials.Visible = false;
            pnlServerAndDatabaseName.Visible = false;
            pnlFilePath.Visible = false;
            rdbAutUserAndPass.Checked = false;
            rdbAutIntegrated.Checked = false;
            rdbInputGenerate.Checked = false;
            rdbInputType.Checked = false;
            updateLayout();
        }

        /// <summary>
        /// SQL Express has no input mode, authentication or name fields; only the database file
        /// path is used.
        /// </summary>
        private void rdbDbSQLExpress_CheckedChanged(object sender, EventArgs e)
        {
            pnlInputMode.Visible = false;
            pnlCnnString.Visible = false;
            pnlAuthentication.Visible = false;
            pnlCredentials.Visible = false;
            pnlServerAndDatabaseName.Visible = false;
				// Without a website folder the user picks the file; with one the path is fixed and
				// its "~" is resolved in test.
				if (WebsitePath == null)
				{
					pnlFilePath.Visible = true;
				}
				else
				{
					pnlFilePath.Visible = false;
					txtFilePath.Text = @"~\App_Data\TELTETEC.mdf";
				}
            rdbAutUserAndPass.Checked = false;
            rdbAutIntegrated.Checked = false;
            rdbInputGenerate.Checked = false;
            rdbInputType.Checked = false;
            updateLayout();
        }

        private void rdbDbMySQL_CheckedChanged(object sender, EventArgs e)
        {
            pnlInputMode.Visible = true;
            pnlCnnString.Visible = false;
            pnlAuthentication.Visible = false;
            pnlCredentials.Visible = false;
            pnlServerAndDatabaseName.Visible = false;
            pnlFilePath.Visible = false;
            rdbAutUserAndPass.Checked = false;
            rdbAutIntegrated.Checked = false;
            rdbInputGenerate.Checked = false;
            rdbInputType.Checked = false;
            updateLayout();
        }

      

        /// <summary>
        /// Same panel and sub-choice reset as MySQL; the two engines differ only in the provider
        /// name returned.
        /// </summary>
        private void rdbDbPostgres_CheckedChanged(object sender, EventArgs e)
        {
            pnlInputMode.Visible = true;
            pnlCnnString.Visible = false;
            pnlAuthentication.Visible = false;
            pnlCredentials.Visible = false;
            pnlServerAndDatabaseName.Visible = false;
            pnlFilePath.Visible = false;
            rdbAutUserAndPass.Checked = false;
            rdbAutIntegrated.Checked = false;
            rdbInputGenerate.Checked = false;
            rdbInputType.Checked = false;
            updateLayout();
        }

        /// <summary>
        /// SQL Server shows the authentication choice first, and the name and credential groups
        /// follow from that choice. MySQL and PostgreSQL have no authentication choice, so names
        /// and credentials appear at once.
        /// </summary>
        private void rdbInputGenerate_CheckedChanged(object sender, EventArgs e)
        {
            pnlCnnString.Visible = false;
            pnlAuthentication.Visible = !rdbDbMySQL.Checked && !rdbDbPostgres.Checked;
            pnlCredentials.Visible = (rdbDbMySQL.Checked || rdbDbPostgres.Checked);
            pnlServerAndDatabaseName.Visible = (rdbDbMySQL.Checked || rdbDbPostgres.Checked);
            rdbAutUserAndPass.Checked = false;
            rdbAutIntegrated.Checked = false;
            updateLayout();


        }

        /// <summary>
        /// A typed connection string replaces every field-based group.
        /// </summary>
        private void rdbInputType_CheckedChanged(object sender, EventArgs e)
        {
            pnlCnnString.Visible = true;
            pnlAuthentication.Visible = false;
            pnlCredentials.Visible = false;
            pnlServerAndDatabaseName.Visible = false;
            pnlFilePath.Visible = false;
            rdbAutUserAndPass.Checked = false;
            rdbAutIntegrated.Checked = false;
            updateLayout();
        }

        /// <summary>
        /// Integrated security needs only server and database names.
        /// </summary>
        private void rdbAutIntegrated_CheckedChanged(object sender, EventArgs e)
        {
            pnlCredentials.Visible = false;
            pnlServerAndDatabaseName.Visible = true;
            updateLayout();
        }

        private void rdbAutUserAndPass_CheckedChanged(object sender, EventArgs e)
        {
            pnlCredentials.Visible = true;
            pnlServerAndDatabaseName.Visible = true;
            updateLayout();
        }

        /// <summary>
        /// A save dialog with no existence checks lets the user name a file that does not exist
        /// yet; test creates it in that case.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            dlgSaveDb.CheckFileExists = false;
            dlgSaveDb.CheckPathExists = false;
            dlgSaveDb.Filter = "SQL Database (*.mdf)|*.mdf";
            dlgSaveDb.Title = "Select path SQL Express database file";
            dlgSaveDb.OverwritePrompt = true;
            if (dlgSaveDb.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = dlgSaveDb.FileName;
            }
            updateButtonStatus();
        }

        private void txtCnnString_TextChanged(object sender, EventArgs e)
        {
            updateButtonStatus();
        }

        private void txtCredUsername_TextChanged(object sender, EventArgs e)
        {
            updateButtonStatus();
        }

        private void txtCredPassword_TextChanged(object sender, EventArgs e)
        {
            updateButtonStatus();
        }

        private void txtNameServer_TextChanged(object sender, EventArgs e)
        {
            updateButtonStatus();
        }

        private void txtNameDatabase_TextChanged(object sender, EventArgs e)
        {
            updateButtonStatus();
        }

        private void txtFilePath_TextChanged(object sender, EventArgs e)
        {
            updateButtonStatus();
        }

        /// <summary>
        /// test throws on any failure, so the dialog closes with OK only after a connection has
        /// opened. On error the form stays open and the message is logged and shown.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                test();
                DialogResult = DialogResult.OK;
                Close();
                SetupUtils.Log("SetupExe", "DatabaseConnectionOk");

            }
            catch (System.Exception x)
            {
                SetupUtils.Log("SetupExe", "DatabaseConnectionError: " + x.Message);
                MessageBox.Show("The database connection string is not valid. " + Environment.NewLine   +
                    "You need a valid connection to continue the installation. " + Environment.NewLine + Environment.NewLine 
                    + "Error message: " + x.Message, "Connection ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Throws whatever the SQL Express setup or opening the connection throws; both button
        /// handlers catch it and show the message.
        /// </summary>
        private void test()
        {
            DataAccessObject dao;
            if (rdbDbSQLExpress.Checked)
            {
                string filepath = txtFilePath.Text;
                if (WebsitePath != null)
                {
                    // A "~" in the path stands for the website folder. For example, with
                    // WebsitePath C:\site, "~\App_Data\TELTETEC.mdf" becomes C:\site\App_Data\TELTETEC.mdf.
                    filepath = filepath.Replace("~", WebsitePath);
                }
                // The file is created only when it does not exist yet; an existing file is attached.
                // _sqlExpressCnnString is set only here, so GetConnectionString returns it for SQL
                // Express only after this step has run.
                if (!File.Exists(filepath))
                {
                    _sqlExpressCnnString = RestoreWebSite.CreateSqlExpressAndReturnCnnString(filepath);
                }
                else
                {
                    // With no website folder a relative path is resolved against the process's
                    // current directory.
                    _sqlExpressCnnString = @"Data Source=.\SQLEXPRESS;AttachDbFilename=" + Path.GetFullPath(filepath) + ";Integrated Security=True;";
                }
            }
            // Runs after the SQL Express branch, because GetConnectionString reads the string
            // cached there. The buttons that call this are enabled only while GetConnectionString
            // is non-null.
            dao = new DataAccessObject(GetConnectionString(), GetDatabaseProvider());
            using (IDbConnection cnn = dao.DbProvider.CreateDbConnection())
            {
                // Opening and at once closing the connection is the whole test; no query is run.
                cnn.Open();
                cnn.Close();
            }
        }

        /// <summary>
        /// Runs the same check as Ok but leaves the form open. For SQL Express this can already
        /// create the database file.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                test();
                
                MessageBox.Show("Program connected successfully to the database. ", "Connection OK", MessageBoxButtons.OK, MessageBoxIcon.Information );
                              
            }
            catch (Exception x)
            {
				   MessageBox.Show(x.Message, "Connection ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// Runs on every close, whether by Ok, Cancel or the early close in Load. Username,
        /// password and typed string are encrypted with the same key as on Load; file path, server
        /// and database names are stored as they are.
        /// </summary>
        private void frmDbConnection_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetupUtils.SetRegValue("frmDbConnect_txtCredUsername",
                SetupUtils.Encrypt(txtCredUsername.Text, Environment.MachineName + Environment.OSVersion.VersionString + "KEY_SUFFIX_PLACEHOLDER"));
            SetupUtils.SetRegValue("frmDbConnect_txtCredPassword",
                SetupUtils.Encrypt(txtCredPassword.Text, Environment.MachineName + Environment.OSVersion.VersionString + "KEY_SUFFIX_PLACEHOLDER"));
            SetupUtils.SetRegValue("frmDbConnect_txtCnnString",
                SetupUtils.Encrypt(txtCnnString.Text, Environment.MachineName + Environment.OSVersion.VersionString + "KEY_SUFFIX_PLACEHOLDER"));
            SetupUtils.SetRegValue("frmDbConnect_txtFilePath", txtFilePath.Text);
            SetupUtils.SetRegValue("frmDbConnect_txtNameServer", txtNameServer.Text);
            SetupUtils.SetRegValue("frmDbConnect_txtNameDatabase", txtNameDatabase.Text);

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
        /// The Top values set here are the design positions that updateLayout captures. Every group
        /// below Database starts hidden and no radio button is checked, so GetConnectionString
        /// returns null and both buttons stay disabled until an engine is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCaption = new Label();
            this.lblLine = new Label();
            this.label1 = new Label();
            this.pnlDatabase = new GroupBox();
            this.rdbDbPostgres = new RadioButton();
            this.rdbDbMySQL = new RadioButton();
            this.rdbDbSQL = new RadioButton();
            this.rdbDbSQLExpress = new RadioButton();
            this.pnlInputMode = new GroupBox();
            this.rdbInputGenerate = new RadioButton();
            this.rdbInputType = new RadioButton();
            this.btnTest = new Button();
            this.btnCancel = new Button();
            this.pnlCnnString = new GroupBox();
            this.txtCnnString = new TextBox();
            this.pnlAuthentication = new GroupBox();
            this.rdbAutIntegrated = new RadioButton();
            this.rdbAutUserAndPass = new RadioButton();
            this.pnlCredentials = new GroupBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.txtCredUsername = new TextBox();
            this.txtCredPassword = new TextBox();
            this.pnlServerAndDatabaseName = new GroupBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtNameServer = new TextBox();
            this.txtNameDatabase = new TextBox();
            this.pnlFilePath = new GroupBox();
            this.btnBrowse = new Button();
            this.txtFilePath = new TextBox();
            this.dlgSaveDb = new SaveFileDialog();
            this.btnOk = new Button();
            this.pnlDatabase.SuspendLayout();
            this.pnlInputMode.SuspendLayout();
            this.pnlCnnString.SuspendLayout();
            this.pnlAuthentication.SuspendLayout();
            this.pnlCredentials.SuspendLayout();
            this.pnlServerAndDatabaseName.SuspendLayout();
            this.pnlFilePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = Color.White;
            this.lblCaption.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCaption.Location = new Point(32, 16);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(294, 25);
            this.lblCaption.TabIndex = 36;
            this.lblCaption.Text = "Database connection details";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = Color.DarkGray;
            this.lblLine.Location = new Point(0, 48);
            this.lblLine.Margin = new Padding(41, 30, 41, 30);
            this.lblLine.Name = "lblLine";
            this.lblLine.Padding = new Padding(41, 30, 41, 30);
            this.lblLine.Size = new Size(962, 1);
            this.lblLine.TabIndex = 35;
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.Location = new Point(-37, -144);
            this.label1.Name = "label1";
            this.label1.Size = new Size(859, 192);
            this.label1.TabIndex = 34;
            // 
            // pnlDatabase
            // 
            this.pnlDatabase.Controls.Add(this.rdbDbPostgres);
            this.pnlDatabase.Controls.Add(this.rdbDbMySQL);
            this.pnlDatabase.Controls.Add(this.rdbDbSQL);
            this.pnlDatabase.Controls.Add(this.rdbDbSQLExpress);
            this.pnlDatabase.Location = new Point(35, 65);
            this.pnlDatabase.Name = "pnlDatabase";
            this.pnlDatabase.Size = new Size(456, 113);
            this.pnlDatabase.TabIndex = 38;
            this.pnlDatabase.TabStop = false;
            this.pnlDatabase.Text = "Database";
            // 
            // rdbDbPostgres
            // 
            this.rdbDbPostgres.AutoSize = true;
            this.rdbDbPostgres.Location = new Point(19, 64);
            this.rdbDbPostgres.Name = "rdbDbPostgres";
            this.rdbDbPostgres.Size = new Size(105, 21);
            this.rdbDbPostgres.TabIndex = 3;
            this.rdbDbPostgres.Text = "PostgreSQL";
            this.rdbDbPostgres.UseVisualStyleBackColor = true;
            this.rdbDbPostgres.CheckedChanged += new EventHandler(this.rdbDbPostgres_CheckedChanged);
            // 
            // rdbDbMySQL
            // 
            this.rdbDbMySQL.AutoSize = true;
            this.rdbDbMySQL.Location = new Point(19, 86);
            this.rdbDbMySQL.Name = "rdbDbMySQL";
            this.rdbDbMySQL.Size = new Size(77, 21);
            this.rdbDbMySQL.TabIndex = 4;
            this.rdbDbMySQL.Text = "MySQL";
            this.rdbDbMySQL.UseVisualStyleBackColor = true;
            this.rdbDbMySQL.CheckedChanged += new EventHandler(this.rdbDbMySQL_CheckedChanged);
            // 
            // rdbDbSQL
            // 
            this.rdbDbSQL.AutoSize = true;
            this.rdbDbSQL.Location = new Point(19, 19);
            this.rdbDbSQL.Name = "rdbDbSQL";
            this.rdbDbSQL.Size = new Size(178, 21);
            this.rdbDbSQL.TabIndex = 1;
            this.rdbDbSQL.Text = "Microsoft SQL Server";
            this.rdbDbSQL.UseVisualStyleBackColor = true;
            this.rdbDbSQL.CheckedChanged += new EventHandler(this.rdbDbSQL_CheckedChanged);
            // 
            // rdbDbSQLExpress
            // 
            this.rdbDbSQLExpress.AutoSize = true;
            this.rdbDbSQLExpress.Location = new Point(19, 42);
            this.rdbDbSQLExpress.Name = "rdbDbSQLExpress";
            this.rdbDbSQLExpress.Size = new Size(240, 21);
            this.rdbDbSQLExpress.TabIndex = 2;
            this.rdbDbSQLExpress.Text = "Microsoft SQL Server Express";
            this.rdbDbSQLExpress.UseVisualStyleBackColor = true;
            this.rdbDbSQLExpress.CheckedChanged += new EventHandler(this.rdbDbSQLExpress_CheckedChanged);
            // 
            // pnlInputMode
            // 
            this.pnlInputMode.Controls.Add(this.rdbInputGenerate);
            this.pnlInputMode.Controls.Add(this.rdbInputType);
            this.pnlInputMode.Location = new Point(35, 184);
            this.pnlInputMode.Name = "pnlInputMode";
            this.pnlInputMode.Size = new Size(456, 76);
            this.pnlInputMode.TabIndex = 41;
            this.pnlInputMode.TabStop = false;
            this.pnlInputMode.Text = "Input mode";
            this.pnlInputMode.Visible = false;
            // 
            // rdbInputGenerate
            // 
            this.rdbInputGenerate.AutoSize = true;
            this.rdbInputGenerate.Location = new Point(19, 20);
            this.rdbInputGenerate.Name = "rdbInputGenerate";
            this.rdbInputGenerate.Size = new Size(299, 21);
            this.rdbInputGenerate.TabIndex = 5;
            this.rdbInputGenerate.TabStop = true;
            this.rdbInputGenerate.Text = "Generate the connection string for me";
            this.rdbInputGenerate.UseVisualStyleBackColor = true;
            this.rdbInputGenerate.CheckedChanged += new EventHandler(this.rdbInputGenerate_CheckedChanged);
            // 
            // rdbInputType
            // 
            this.rdbInputType.AutoSize = true;
            this.rdbInputType.Location = new Point(19, 43);
            this.rdbInputType.Name = "rdbInputType";
            this.rdbInputType.Size = new Size(268, 21);
            this.rdbInputType.TabIndex = 6;
            this.rdbInputType.TabStop = true;
            this.rdbInputType.Text = "Let me type the connection string";
            this.rdbInputType.UseVisualStyleBackColor = true;
            this.rdbInputType.CheckedChanged += new EventHandler(this.rdbInputType_CheckedChanged);
            // 
            // btnTest
            // 
            this.btnTest.BackColor = SystemColors.Control;
            this.btnTest.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnTest.Location = new Point(34, 658);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new Size(104, 24);
            this.btnTest.TabIndex = 16;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = false;
            this.btnTest.Click += new EventHandler(this.btnTest_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(386, 658);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(104, 40);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlCnnString
            // 
            this.pnlCnnString.Controls.Add(this.txtCnnString);
            this.pnlCnnString.Location = new Point(35, 266);
            this.pnlCnnString.Name = "pnlCnnString";
            this.pnlCnnString.Size = new Size(456, 63);
            this.pnlCnnString.TabIndex = 42;
            this.pnlCnnString.TabStop = false;
            this.pnlCnnString.Text = "Connection string";
            this.pnlCnnString.Visible = false;
            // 
            // txtCnnString
            // 
            this.txtCnnString.Location = new Point(20, 25);
            this.txtCnnString.Name = "txtCnnString";
            this.txtCnnString.Size = new Size(417, 24);
            this.txtCnnString.TabIndex = 7;
            this.txtCnnString.TextChanged += new EventHandler(this.txtCnnString_TextChanged);
            // 
            // pnlAuthentication
            // 
            this.pnlAuthentication.Controls.Add(this.rdbAutIntegrated);
            this.pnlAuthentication.Controls.Add(this.rdbAutUserAndPass);
            this.pnlAuthentication.Location = new Point(35, 335);
            this.pnlAuthentication.Name = "pnlAuthentication";
            this.pnlAuthentication.Size = new Size(456, 72);
            this.pnlAuthentication.TabIndex = 42;
            this.pnlAuthentication.TabStop = false;
            this.pnlAuthentication.Text = "Autentication";
            this.pnlAuthentication.Visible = false;
            // 
            // rdbAutIntegrated
            // 
            this.rdbAutIntegrated.AutoSize = true;
            this.rdbAutIntegrated.Location = new Point(20, 20);
            this.rdbAutIntegrated.Name = "rdbAutIntegrated";
            this.rdbAutIntegrated.Size = new Size(165, 21);
            this.rdbAutIntegrated.TabIndex = 8;
            this.rdbAutIntegrated.TabStop = true;
            this.rdbAutIntegrated.Text = "Integrated sequrity";
            this.rdbAutIntegrated.UseVisualStyleBackColor = true;
            this.rdbAutIntegrated.CheckedChanged += new EventHandler(this.rdbAutIntegrated_CheckedChanged);
            // 
            // rdbAutUserAndPass
            // 
            this.rdbAutUserAndPass.AutoSize = true;
            this.rdbAutUserAndPass.Location = new Point(20, 43);
            this.rdbAutUserAndPass.Name = "rdbAutUserAndPass";
            this.rdbAutUserAndPass.Size = new Size(203, 21);
            this.rdbAutUserAndPass.TabIndex = 9;
            this.rdbAutUserAndPass.TabStop = true;
            this.rdbAutUserAndPass.Text = "Username and password";
            this.rdbAutUserAndPass.UseVisualStyleBackColor = true;
            this.rdbAutUserAndPass.CheckedChanged += new EventHandler(this.rdbAutUserAndPass_CheckedChanged);
            // 
            // pnlCredentials
            // 
            this.pnlCredentials.Controls.Add(this.label3);
            this.pnlCredentials.Controls.Add(this.label2);
            this.pnlCredentials.Controls.Add(this.txtCredUsername);
            this.pnlCredentials.Controls.Add(this.txtCredPassword);
            this.pnlCredentials.Location = new Point(35, 486);
            this.pnlCredentials.Name = "pnlCredentials";
            this.pnlCredentials.Size = new Size(456, 67);
            this.pnlCredentials.TabIndex = 44;
            this.pnlCredentials.TabStop = false;
            this.pnlCredentials.Text = "Credentials";
            this.pnlCredentials.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(218, 31);
            this.label3.Name = "label3";
            this.label3.Size = new Size(75, 17);
            this.label3.TabIndex = 5;
            this.label3.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(14, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(78, 17);
            this.label2.TabIndex = 4;
            this.label2.Text = "Username";
            // 
            // txtCredUsername
            // 
            this.txtCredUsername.Location = new Point(85, 28);
            this.txtCredUsername.Name = "txtCredUsername";
            this.txtCredUsername.Size = new Size(118, 24);
            this.txtCredUsername.TabIndex = 12;
            this.txtCredUsername.TextChanged += new EventHandler(this.txtCredUsername_TextChanged);
            // 
            // txtCredPassword
            // 
            this.txtCredPassword.Location = new Point(285, 28);
            this.txtCredPassword.Name = "txtCredPassword";
            this.txtCredPassword.Size = new Size(147, 24);
            this.txtCredPassword.TabIndex = 13;
            this.txtCredPassword.UseSystemPasswordChar = true;
            this.txtCredPassword.TextChanged += new EventHandler(this.txtCredPassword_TextChanged);
            // 
            // pnlServerAndDatabaseName
            // 
            this.pnlServerAndDatabaseName.Controls.Add(this.label4);
            this.pnlServerAndDatabaseName.Controls.Add(this.label5);
            this.pnlServerAndDatabaseName.Controls.Add(this.txtNameServer);
            this.pnlServerAndDatabaseName.Controls.Add(this.txtNameDatabase);
            this.pnlServerAndDatabaseName.Location = new Point(35, 413);
            this.pnlServerAndDatabaseName.Name = "pnlServerAndDatabaseName";
            this.pnlServerAndDatabaseName.Size = new Size(456, 67);
            this.pnlServerAndDatabaseName.TabIndex = 45;
            this.pnlServerAndDatabaseName.TabStop = false;
            this.pnlServerAndDatabaseName.Text = "Names";
            this.pnlServerAndDatabaseName.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(218, 31);
            this.label4.Name = "label4";
            this.label4.Size = new Size(74, 17);
            this.label4.TabIndex = 5;
            this.label4.Text = "Database";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(14, 31);
            this.label5.Name = "label5";
            this.label5.Size = new Size(54, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "Server";
            // 
            // txtNameServer
            // 
            this.txtNameServer.Location = new Point(85, 28);
            this.txtNameServer.Name = "txtNameServer";
            this.txtNameServer.Size = new Size(118, 24);
            this.txtNameServer.TabIndex = 9;
            this.txtNameServer.TextChanged += new EventHandler(this.txtNameServer_TextChanged);
            // 
            // txtNameDatabase
            // 
            this.txtNameDatabase.Location = new Point(285, 28);
            this.txtNameDatabase.Name = "txtNameDatabase";
            this.txtNameDatabase.Size = new Size(147, 24);
            this.txtNameDatabase.TabIndex = 11;
            this.txtNameDatabase.TextChanged += new EventHandler(this.txtNameDatabase_TextChanged);
            // 
            // pnlFilePath
            // 
            this.pnlFilePath.Controls.Add(this.btnBrowse);
            this.pnlFilePath.Controls.Add(this.txtFilePath);
            this.pnlFilePath.Location = new Point(35, 559);
            this.pnlFilePath.Name = "pnlFilePath";
            this.pnlFilePath.Size = new Size(456, 79);
            this.pnlFilePath.TabIndex = 43;
            this.pnlFilePath.TabStop = false;
            this.pnlFilePath.Text = "Database filepath";
            this.pnlFilePath.Visible = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnBrowse.Location = new Point(333, 25);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(104, 38);
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new Point(19, 25);
            this.txtFilePath.Multiline = true;
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new Size(291, 38);
            this.txtFilePath.TabIndex = 14;
            this.txtFilePath.TextChanged += new EventHandler(this.txtFilePath_TextChanged);
            // 
            // btnOk
            // 
            this.btnOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOk.Location = new Point(266, 658);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(104, 40);
            this.btnOk.TabIndex = 17;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // frmDbConnection
            // 
            this.AutoScaleDimensions = new SizeF(9F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(522, 717);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlFilePath);
            this.Controls.Add(this.pnlServerAndDatabaseName);
            this.Controls.Add(this.pnlCredentials);
            this.Controls.Add(this.pnlAuthentication);
            this.Controls.Add(this.pnlCnnString);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlInputMode);
            this.Controls.Add(this.pnlDatabase);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmDbConnection";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Database Connection";
            this.FormClosing += new FormClosingEventHandler(this.frmDbConnection_FormClosing);
            this.Load += new EventHandler(this.frmDbConnection_Load);
            this.pnlDatabase.ResumeLayout(false);
            this.pnlDatabase.PerformLayout();
            this.pnlInputMode.ResumeLayout(false);
            this.pnlInputMode.PerformLayout();
            this.pnlCnnString.ResumeLayout(false);
            this.pnlCnnString.PerformLayout();
            this.pnlAuthentication.ResumeLayout(false);
            this.pnlAuthentication.PerformLayout();
            this.pnlCredentials.ResumeLayout(false);
            this.pnlCredentials.PerformLayout();
            this.pnlServerAndDatabaseName.ResumeLayout(false);
            this.pnlServerAndDatabaseName.PerformLayout();
            this.pnlFilePath.ResumeLayout(false);
            this.pnlFilePath.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
