namespace TELTETEC {
    partial class frmMenu {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenu));
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.lblLine = new System.Windows.Forms.Label();
            this.lnkNorrovio = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnInstallSetupExe = new System.Windows.Forms.Button();
            this.lblInstallSetupExe = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.installVisualStudioPluginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertWebsiteToWebApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getListOfFilesInArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.developersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.endUsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportForumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.developerCommunityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label23 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.btnReg = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.chkReceiveNews = new System.Windows.Forms.CheckBox();
            this.lblWhoAreYou = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.pnlRegistration = new System.Windows.Forms.Panel();
            this.btnInstallPlugin = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.pnlRegistration.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(24, 383);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(121, 40);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(168, 390);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(231, 26);
            this.label6.TabIndex = 29;
            this.label6.Text = "Update your website to the latest build \r\nof the Norrovio CMS";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.DarkGray;
            this.lblLine.Location = new System.Drawing.Point(0, 169);
            this.lblLine.Margin = new System.Windows.Forms.Padding(30);
            this.lblLine.Name = "lblLine";
            this.lblLine.Padding = new System.Windows.Forms.Padding(30);
            this.lblLine.Size = new System.Drawing.Size(536, 1);
            this.lblLine.TabIndex = 33;
            // 
            // lnkNorrovio
            // 
            this.lnkNorrovio.AutoSize = true;
            this.lnkNorrovio.BackColor = System.Drawing.Color.Transparent;
            this.lnkNorrovio.LinkColor = System.Drawing.Color.SteelBlue;
            this.lnkNorrovio.Location = new System.Drawing.Point(396, 174);
            this.lnkNorrovio.Name = "lnkNorrovio";
            this.lnkNorrovio.Size = new System.Drawing.Size(123, 13);
            this.lnkNorrovio.TabIndex = 16;
            this.lnkNorrovio.TabStop = true;
            this.lnkNorrovio.Text = "www.cmsvendor.example";
            this.lnkNorrovio.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::TELTETEC.Properties.Resources.relLog1;
            this.pictureBox1.Location = new System.Drawing.Point(31, 31);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(400, 121);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 37;
            this.pictureBox1.TabStop = false;
            this.tip.SetToolTip(this.pictureBox1, "http://www.cmsvendor.example");
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.tip.Popup += new System.Windows.Forms.PopupEventHandler(this.tip_Popup);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.Location = new System.Drawing.Point(-16, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(632, 144);
            this.label1.TabIndex = 32;
            this.tip.SetToolTip(this.label1, "http://www.cmsvendor.example");
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.White;
            this.label17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label17.Location = new System.Drawing.Point(0, -130);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(632, 165);
            this.label17.TabIndex = 43;
            this.tip.SetToolTip(this.label17, "http://www.cmsvendor.example");
            // 
            // btnCreate
            // 
            this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCreate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreate.Location = new System.Drawing.Point(24, 193);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(121, 40);
            this.btnCreate.TabIndex = 0;
            this.btnCreate.Text = "Install website";
            this.btnCreate.UseVisualStyleBackColor = false;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(24, 336);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(121, 40);
            this.btnInstall.TabIndex = 2;
            this.btnInstall.Text = "Restore";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(24, 288);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(121, 40);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(168, 200);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(295, 26);
            this.label2.TabIndex = 25;
            this.label2.Text = "Create a new installation. Either an empty website\r\nor a site with sample content" +
    " and functionality.";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            this.label2.DoubleClick += new System.EventHandler(this.label2_DoubleClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(168, 295);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(286, 26);
            this.label4.TabIndex = 27;
            this.label4.Text = "Download an existing website as an archive file. \r\nUse this to move or backup webs" +
    "ites.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(168, 343);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(283, 26);
            this.label5.TabIndex = 28;
            this.label5.Text = "Restores a website from an existing archive file.\r\nUse this to move or restore we" +
    "bsites.";
            // 
            // btnInstallSetupExe
            // 
            this.btnInstallSetupExe.Location = new System.Drawing.Point(0, 25);
            this.btnInstallSetupExe.Name = "btnInstallSetupExe";
            this.btnInstallSetupExe.Size = new System.Drawing.Size(75, 23);
            this.btnInstallSetupExe.TabIndex = 53;
            // 
            // lblInstallSetupExe
            // 
            this.lblInstallSetupExe.Location = new System.Drawing.Point(0, 25);
            this.lblInstallSetupExe.Name = "lblInstallSetupExe";
            this.lblInstallSetupExe.Size = new System.Drawing.Size(100, 23);
            this.lblInstallSetupExe.TabIndex = 52;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTools,
            this.helpToolStripMenuItem,
            this.supportToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(522, 24);
            this.menuStrip1.TabIndex = 54;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installVisualStudioPluginToolStripMenuItem,
            this.convertWebsiteToWebApplicationToolStripMenuItem,
            this.getListOfFilesInArchiveToolStripMenuItem});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(46, 20);
            this.mnuTools.Text = "Tools";
            // 
            // installVisualStudioPluginToolStripMenuItem
            // 
            this.installVisualStudioPluginToolStripMenuItem.Name = "installVisualStudioPluginToolStripMenuItem";
            this.installVisualStudioPluginToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
            this.installVisualStudioPluginToolStripMenuItem.Text = "Install Plugin for Visual Studio";
            this.installVisualStudioPluginToolStripMenuItem.Click += new System.EventHandler(this.installVisualStudioPlugin_Click);
            // 
            // convertWebsiteToWebApplicationToolStripMenuItem
            // 
            this.convertWebsiteToWebApplicationToolStripMenuItem.Name = "convertWebsiteToWebApplicationToolStripMenuItem";
            this.convertWebsiteToWebApplicationToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
            this.convertWebsiteToWebApplicationToolStripMenuItem.Text = "Convert Website to Web Application";
            this.convertWebsiteToWebApplicationToolStripMenuItem.Click += new System.EventHandler(this.convertWebsiteToWebApplicationToolStripMenuItem_Click);
            // 
            // getListOfFilesInArchiveToolStripMenuItem
            // 
            this.getListOfFilesInArchiveToolStripMenuItem.Name = "getListOfFilesInArchiveToolStripMenuItem";
            this.getListOfFilesInArchiveToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
            this.getListOfFilesInArchiveToolStripMenuItem.Text = "Get list of files in archive...";
            this.getListOfFilesInArchiveToolStripMenuItem.Click += new System.EventHandler(this.getListOfFilesInArchiveToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installationToolStripMenuItem,
            this.developersToolStripMenuItem,
            this.endUsersToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(102, 20);
            this.helpToolStripMenuItem.Text = "Documentation";
            // 
            // installationToolStripMenuItem
            // 
            this.installationToolStripMenuItem.Name = "installationToolStripMenuItem";
            this.installationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.installationToolStripMenuItem.Text = "Installation";
            this.installationToolStripMenuItem.Click += new System.EventHandler(this.installationToolStripMenuItem_Click);
            // 
            // developersToolStripMenuItem
            // 
            this.developersToolStripMenuItem.Name = "developersToolStripMenuItem";
            this.developersToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.developersToolStripMenuItem.Text = "Developers";
            this.developersToolStripMenuItem.Click += new System.EventHandler(this.developersToolStripMenuItem_Click);
            // 
            // endUsersToolStripMenuItem
            // 
            this.endUsersToolStripMenuItem.Name = "endUsersToolStripMenuItem";
            this.endUsersToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.endUsersToolStripMenuItem.Text = "End users";
            this.endUsersToolStripMenuItem.Click += new System.EventHandler(this.endUsersToolStripMenuItem_Click);
            // 
            // supportToolStripMenuItem
            // 
            this.supportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.supportFormToolStripMenuItem,
            this.supportForumToolStripMenuItem,
            this.developerCommunityToolStripMenuItem,
            this.emailUsToolStripMenuItem});
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            this.supportToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.supportToolStripMenuItem.Text = "Support";
            // 
            // supportFormToolStripMenuItem
            // 
            this.supportFormToolStripMenuItem.Name = "supportFormToolStripMenuItem";
            this.supportFormToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.supportFormToolStripMenuItem.Text = "Support form";
            this.supportFormToolStripMenuItem.Click += new System.EventHandler(this.supportFormToolStripMenuItem_Click);
            // 
            // supportForumToolStripMenuItem
            // 
            this.supportForumToolStripMenuItem.Name = "supportForumToolStripMenuItem";
            this.supportForumToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.supportForumToolStripMenuItem.Text = "Forum";
            this.supportForumToolStripMenuItem.Click += new System.EventHandler(this.supportForumToolStripMenuItem_Click);
            // 
            // developerCommunityToolStripMenuItem
            // 
            this.developerCommunityToolStripMenuItem.Name = "developerCommunityToolStripMenuItem";
            this.developerCommunityToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.developerCommunityToolStripMenuItem.Text = "Community";
            this.developerCommunityToolStripMenuItem.Click += new System.EventHandler(this.developerCommunityToolStripMenuItem_Click);
            // 
            // emailUsToolStripMenuItem
            // 
            this.emailUsToolStripMenuItem.Name = "emailUsToolStripMenuItem";
            this.emailUsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.emailUsToolStripMenuItem.Text = "Email us";
            this.emailUsToolStripMenuItem.Click += new System.EventHandler(this.emailUsToolStripMenuItem_Click);
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.DarkGray;
            this.label23.Location = new System.Drawing.Point(-7, 24);
            this.label23.Margin = new System.Windows.Forms.Padding(30);
            this.label23.Name = "label23";
            this.label23.Padding = new System.Windows.Forms.Padding(30);
            this.label23.Size = new System.Drawing.Size(536, 1);
            this.label23.TabIndex = 45;
            this.label23.Text = "lkjlkjlkjlkj";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(151, 67);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(343, 21);
            this.txtName.TabIndex = 1;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(151, 131);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(343, 21);
            this.txtEmail.TabIndex = 3;
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(376, 213);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(121, 40);
            this.btnReg.TabIndex = 5;
            this.btnReg.Text = "Continue";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(47, 67);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Your name";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(47, 131);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Your email";
            // 
            // label14
            // 
            this.label14.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label14.Location = new System.Drawing.Point(47, 212);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(282, 45);
            this.label14.TabIndex = 7;
            this.label14.Text = "We will not spam you and never pass \r\non this information to third parties. ";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(47, 99);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 13);
            this.label15.TabIndex = 8;
            this.label15.Text = "Your company";
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(151, 99);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(343, 21);
            this.txtCompany.TabIndex = 2;
            // 
            // chkReceiveNews
            // 
            this.chkReceiveNews.AutoSize = true;
            this.chkReceiveNews.Location = new System.Drawing.Point(151, 163);
            this.chkReceiveNews.Name = "chkReceiveNews";
            this.chkReceiveNews.Size = new System.Drawing.Size(178, 17);
            this.chkReceiveNews.TabIndex = 4;
            this.chkReceiveNews.Text = "Receive news and updates";
            this.chkReceiveNews.UseVisualStyleBackColor = true;
            this.chkReceiveNews.CheckedChanged += new System.EventHandler(this.chkReceiveNews_CheckedChanged);
            // 
            // lblWhoAreYou
            // 
            this.lblWhoAreYou.BackColor = System.Drawing.Color.White;
            this.lblWhoAreYou.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhoAreYou.Location = new System.Drawing.Point(56, 3);
            this.lblWhoAreYou.Name = "lblWhoAreYou";
            this.lblWhoAreYou.Size = new System.Drawing.Size(287, 24);
            this.lblWhoAreYou.TabIndex = 11;
            this.lblWhoAreYou.Text = "Before we begin, who are you?";
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.DarkGray;
            this.label16.Location = new System.Drawing.Point(-4, 35);
            this.label16.Margin = new System.Windows.Forms.Padding(30);
            this.label16.Name = "label16";
            this.label16.Padding = new System.Windows.Forms.Padding(30);
            this.label16.Size = new System.Drawing.Size(536, 1);
            this.label16.TabIndex = 44;
            // 
            // pnlRegistration
            // 
            this.pnlRegistration.Controls.Add(this.label16);
            this.pnlRegistration.Controls.Add(this.lblWhoAreYou);
            this.pnlRegistration.Controls.Add(this.chkReceiveNews);
            this.pnlRegistration.Controls.Add(this.txtCompany);
            this.pnlRegistration.Controls.Add(this.label15);
            this.pnlRegistration.Controls.Add(this.label14);
            this.pnlRegistration.Controls.Add(this.label12);
            this.pnlRegistration.Controls.Add(this.label11);
            this.pnlRegistration.Controls.Add(this.btnReg);
            this.pnlRegistration.Controls.Add(this.txtEmail);
            this.pnlRegistration.Controls.Add(this.txtName);
            this.pnlRegistration.Controls.Add(this.label17);
            this.pnlRegistration.Location = new System.Drawing.Point(-3, 169);
            this.pnlRegistration.Name = "pnlRegistration";
            this.pnlRegistration.Size = new System.Drawing.Size(528, 275);
            this.pnlRegistration.TabIndex = 1;
            // 
            // btnInstallPlugin
            // 
            this.btnInstallPlugin.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInstallPlugin.Location = new System.Drawing.Point(24, 241);
            this.btnInstallPlugin.Name = "btnInstallPlugin";
            this.btnInstallPlugin.Size = new System.Drawing.Size(121, 40);
            this.btnInstallPlugin.TabIndex = 38;
            this.btnInstallPlugin.Text = "Install plugin";
            this.btnInstallPlugin.UseVisualStyleBackColor = true;
            this.btnInstallPlugin.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(168, 248);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(268, 26);
            this.label10.TabIndex = 39;
            this.label10.Text = "Install or update our plugin for Visual Studio. \r\nIt is required to create and ed" +
    "it websites.";
            // 
            // frmMenu
            // 
            this.AcceptButton = this.btnReg;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(522, 446);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.pnlRegistration);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnInstallPlugin);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lnkNorrovio);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblInstallSetupExe);
            this.Controls.Add(this.btnInstallSetupExe);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "frmMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cymetia";
            this.Load += new System.EventHandler(this.frmMenu_Load);
            this.Shown += new System.EventHandler(this.frmMenu_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlRegistration.ResumeLayout(false);
            this.pnlRegistration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.LinkLabel lnkNorrovio;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip tip;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnInstallSetupExe;
        private System.Windows.Forms.Label lblInstallSetupExe;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ToolStripMenuItem convertWebsiteToWebApplicationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installVisualStudioPluginToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem developersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem endUsersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportFormToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportForumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem developerCommunityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailUsToolStripMenuItem;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Button btnReg;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.CheckBox chkReceiveNews;
        private System.Windows.Forms.Label lblWhoAreYou;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel pnlRegistration;
        private System.Windows.Forms.Button btnInstallPlugin;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolStripMenuItem getListOfFilesInArchiveToolStripMenuItem;

    }
}
