/*
 * Runs a tray-resident window that shows the server service state, the backup state and the
 * application version, and forwards each leaf menu command to an IServerMonitorPresenter.
 * AttachPresenter must be called before Run, because Run starts the message loop and the Load
 * handler then enables the status timer, whose ticks call the presenter without a null check.
 * State is refreshed from three places: the one-minute timer, file changes in the application
 * folder, and the update-state menu item. BindTo draws a ServerMonitorModel onto the labels and
 * the tray icon. Every close is turned into a hide unless Exit sets allowClose, Windows shuts
 * down, or Task Manager ends it.
 */
namespace CALVILIO.POS.ServerCfgApplication.Management.Monitor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.UI.SkinnableControls;
    using Panel = System.Windows.Forms.Panel;
    using CALVILIO.Windows.Forms;
    using CALVILIO.Windows.Forms.Configuration;

    /// <summary>
    /// Tray-resident status window. Closing it hides it, and only Exit, Task Manager or a Windows
    /// shutdown ends it.
    /// </summary>
    public class ServerMonitorView : Form, IServerMonitorView
    {
        /// <summary>
        /// Must stay lowercase, because OnKeyPress lowers only the typed buffer before comparing.
        /// </summary>
        private const string ExitKeyword = "madl";
        /// <summary>
        /// Holds only the most recently typed characters, never more than ExitKeyword.Length. It is
        /// emptied when the exit confirmation is declined.
        /// </summary>
        string exitKeywordBuffer = string.Empty;
        /// <summary>
        /// Set only by Exit and never reset. Once it is true, MainView_FormClosing lets every later
        /// close go through.
        /// </summary>
        bool allowClose;
        IContainer components;
        MenuStrip menuStrip1;
        ToolStripMenuItem mnuTools;
        protected ToolStripMenuItem mnuConfigureServer;
        NotifyIcon notifyIcon;
        Panel pnlBackGround;
        /// <summary>
        /// Null until AttachPresenter runs. The menu lambdas read this field when they are clicked,
        /// not when they are wired, so a presenter attached after construction is still used.
        /// </summary>
        IServerMonitorPresenter presenter;
        Label lblServerState;
        Label lblVersion;
        Label lblBackupState;
        Label lblBackups;
        PictureBox pbAgora;
        Label lblService;
        /// <summary>
        /// Designer interval is 60000 ms, so once Load enables the timer, presenter.UpdateState
        /// runs once a minute.
        /// </summary>
        Timer statusTimer;
        Panel panel1;
        Panel panel2;
        ToolStripMenuItem mnuRestartService;
        ToolStripMenuItem mnuData;
        ToolStripMenuItem mnuDataAssistantConfigurator;
        ToolStripSeparator toolStripSeparator2;
        ToolStripSeparator toolStripSeparator1;
        ToolStripMenuItem mnuBackups;
        ToolStripMenuItem mnuProgramOrCreateBackup;
        ToolStripMenuItem mnuRestoreBackupItem;
        /// <summary>
        /// Watches the application base folder. Any Changed event there triggers a state refresh.
        /// </summary>
        FileSystemWatcher fileSystemWatcher;
        ToolStripSeparator toolStripSeparator3;
        ToolStripMenuItem mnuHelp;
        ToolStripMenuItem mnuShowHelp;
        ToolStripSeparator toolStripSeparator4;
        ToolStripMenuItem mnuActivateLicense;
        ToolStripMenuItem mnuRemoteSupport;
        ToolStripSeparator toolStripSeparator5;
        ToolStripMenuItem mnuAbout;
        ToolStripMenuItem mnuUpdateState;
        ToolStripSeparator toolStripSeparator6;
        ToolStripMenuItem mnuActivateModule;
        ToolStripMenuItem getLogFilesItem;
        ToolStripMenuItem mnuConfigureHub;

        /// <summary>
        /// InitializeComponent must come first, because ConfigureView attaches handlers to the
        /// controls it creates. Run in the other order, those fields would still be null.
        /// </summary>
        public ServerMonitorView()
        {
            InitializeComponent();
            ConfigureView();
        }

        /// <summary>
        /// Replaces the designer's default texts with localized ones. It runs on Load and again on
        /// every Activated event.
        /// </summary>
        void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.SERVER_MONITOR);
            lblService.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_SERVICE_LBL);
            lblBackups.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_BACKUPS_LBL);
            mnuTools.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_TOOLS_MNU);
            mnuRestartService.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_RESTART_SERVICE_MNU);
            mnuConfigureServer.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_CONFIGURE_SERVER_MNU);
            mnuConfigureHub.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_CONFIGURE_HUB_MNU);
            mnuActivateModule.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_ACTIVATE_ADDITIONAL_MODULES_MNU);
            mnuUpdateState.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_UPDATE_STATE_MNU);
            mnuData.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_DATA_MNU);
            mnuDataAssistantConfigurator.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_DATA_ASSISTANT_MNU);
            mnuBackups.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_BACKUPS_MNU);
            mnuProgramOrCreateBackup.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_CREATE_BACKUP_MNU);
            mnuRestoreBackupItem.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_RESTORE_BACKUP_MNU);
            mnuHelp.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_HELP_MNU);
            mnuShowHelp.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_SHOW_HELP_MNU);
            mnuActivateLicense.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_ACTIVATE_LICENSE_MNU);
            mnuRemoteSupport.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_REMOTE_SUPPORT_MNU);
            mnuAbout.Text = Localize.Text(Res.Cfg.SERVER_MONITOR_ABOUT_MNU);
        }

        /// <summary>
        /// Binds each leaf menu item's Click to a single presenter call, and sets the form icon and
        /// logo from the current skin. The parent menus Tools, Data, Backups and Help get no
        /// handler.
        /// </summary>
        void ConfigureView()
        {
            Configure.TheScreen().And
                .On(this).Load.Do(LocalizeView).And
                .On(mnuConfigureServer).Click.Do(() => presenter.ConfigureServer()).And
                .On(mnuProgramOrCreateBackup).Click.Do(() => presenter.CreateOrProgamBackup()).And
                .On(mnuRestoreBackupItem).Click.Do(() => presenter.RestoreBackup()).And
                .On(mnuRestartService).Click.Do(() => presenter.RestartService()).And
                .On(mnuUpdateState).Click.Do(() => presenter.UpdateState()).And
                .On(mnuDataAssistantConfigurator).Click.Do(() => presenter.ConfigureData()).And
                .On(mnuConfigureHub).Click.Do(() => presenter.ConfigureHub()).And
                .On(mnuAbout).Click.Do(() => presenter.ShowAbout()).And
                .On(mnuShowHelp).Click.Do(() => presenter.ShowHelp()).And
                .On(mnuActivateLicense).Click.Do(() => presenter.ActivateApplicationLicense()).And
                .On(getLogFilesItem).Click.Do(() => presenter.PrepareLogFiles()).And
                .On(mnuActivateModule).Click.Do(() => presenter.ActivateModules()).And
                .On(mnuRemoteSupport).Click.Do(() => presenter.LaunchRemoteSupport()).And
                .The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // A tray-icon click is the only shown way to bring the hidden window back.
            notifyIcon.Click += (a, b) => Toggle();

            pbAgora.Image = SkinManager.CurrentSkin.Icons.Logo;

            // BaseDirectory ends with a separator, so GetDirectoryName returns that same folder:
            // "C:\App\" gives "C:\App".
            fileSystemWatcher.Path = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
            // The presenter can still be unset here, because AttachPresenter comes after
            // construction. SynchronizingObject brings these events onto the UI thread.
            fileSystemWatcher.Changed += (a, b) => { if (presenter != null) presenter.UpdateState(); };

            // Texts are applied again on every activation, not only on Load.
            Activated += (x, y) =>
                {
                    LocalizeView();
                };
        }

        /// <summary>
        /// KeyPreview is on, so this sees keys typed anywhere in the form. The buffer holds at most
        /// the last ExitKeyword.Length characters: typing "xmad" trims to "mad", then "l" gives
        /// "madl" and a match.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base call comes first, so any other KeyPress subscribers still see the key
            // before the exit check.
            base.OnKeyPress(e);
            exitKeywordBuffer += e.KeyChar;
            // Only the buffer is lowered, so the match ignores the case of what is typed, and
            // ExitKeyword must stay lowercase to ever match.
            if (exitKeywordBuffer.ToLowerInvariant().Contains(ExitKeyword))
            {
                // Answering Yes ends the application through Exit. Answering No clears the buffer,
                // so the next match needs the whole keyword typed again.
                if (MessageBox.Show(Localize.Text(Res.Msg.MSG_CONFIRM_EXIT_APPLICATION), Localize.Text(Res.Common.WARNING), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    this.Exit();
                else
                    exitKeywordBuffer = string.Empty;
            }
            else if (exitKeywordBuffer.Length == ExitKeyword.Length)
                exitKeywordBuffer = exitKeywordBuffer.Substring(1);
        }

        public void Exit()
        {
            // Must be set before Close(), or MainView_FormClosing cancels the close and only hides
            // the window.
            allowClose = true;
            Close();
        }

        /// <summary>
        /// Only stores the reference. Nothing is refreshed here, so the labels stay as designed
        /// until the first UpdateState.
        /// </summary>
        public void AttachPresenter(IServerMonitorPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Blocks until the form really closes. Application.Run shows the form, which raises Load
        /// and so hides it straight into the tray.
        /// </summary>
        public void Run()
        {
            Application.Run(this);
        }

        public void SetInstallationType(InstallationType type)
        {
            // The removal is never undone, so a later call with another type does not bring the
            // hub item back.
            if (type == InstallationType.Standalone)
                mnuTools.DropDownItems.Remove(mnuConfigureHub);
        }

        /// <summary>
        /// Has no null check on model. The server label turns red only when ServerIsRunning is
        /// false.
        /// </summary>
        public void BindTo(ServerMonitorModel model)
        {
            lblVersion.Text = model.ApplicationVersion;
            lblServerState.Text = model.ServerState;
            // Reset to black first, so a server that recovers loses the red colour.
            lblServerState.ForeColor = (Color.Black);
            if (!model.ServerIsRunning)
                lblServerState.ForeColor = (Color.Red);
            lblBackupState.Text = model.BackupState;
            // A running server shows the skin's ServerOK tray icon, and a stopped one shows
            // ServerError.
            notifyIcon.Icon = (model.ServerIsRunning ? SkinManager.CurrentSkin.Icons.ServerOK : SkinManager.CurrentSkin.Icons.ServerError);
        }

        void statusTimer_Tick(object sender, EventArgs e)
        {
            // presenter is used without a null check, so AttachPresenter must run before Run()
            // starts the timer.
            presenter.UpdateState();
        }

        /// <summary>
        /// Runs inside Application.Run. The tray icon and timer start first, and then Close() is
        /// cancelled by MainView_FormClosing, so the window starts hidden in the tray.
        /// </summary>
        void ServerMonitorView_Load(object sender, EventArgs e)
        {
            // The timer is enabled here, not in the designer, so the first tick fires 60 seconds
            // after Load.
            statusTimer.Enabled = true;
            notifyIcon.Visible = true;
            Close();
        }

        /// <summary>
        /// A normal close hides to the tray and is cancelled. Task Manager still hides but lets the
        /// close go on. A Windows shutdown, or Exit, closes normally.
        /// </summary>
        void MainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // allowClose is checked first, so Exit closes the window whatever the close reason is.
            if (allowClose)
            {
                e.Cancel = false;
            }
            else if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                Hide();
                ShowInTaskbar = (false);
                WindowState = (FormWindowState.Minimized);
                // For example, a UserClosing reason gives Cancel = true and the form stays alive
                // hidden, while TaskManagerClosing gives Cancel = false and Application.Run
                // returns.
                e.Cancel = (e.CloseReason != CloseReason.TaskManagerClosing);
            }
        }

        /// <summary>
        /// Only Normal and Minimized are handled. Show() comes before restoring Normal so the
        /// window comes back visible and activated.
        /// </summary>
        void Toggle()
        {
            if (WindowState == FormWindowState.Normal)
            {
                Hide();
                ShowInTaskbar = (false);
                WindowState = (FormWindowState.Minimized);
            }
            else if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = (true);
                Show();
                WindowState = (FormWindowState.Normal);
                Activate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // notifyIcon and statusTimer were created with this container, so disposing it also
            // removes the tray icon and stops the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus and two white panels, one for service state and one for backup state,
        /// plus the logo and version labels. The form starts minimized, out of the taskbar and with
        /// KeyPreview on. The watcher's SynchronizingObject is this form, so its events run on the
        /// UI thread.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerMonitorView));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRestartService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuConfigureServer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConfigureHub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuActivateModule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUpdateState = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDataAssistantConfigurator = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuBackups = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProgramOrCreateBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRestoreBackupItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuActivateLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRemoteSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.getLogFilesItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.pnlBackGround = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblBackupState = new System.Windows.Forms.Label();
            this.lblBackups = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblServerState = new System.Windows.Forms.Label();
            this.lblService = new System.Windows.Forms.Label();
            this.pbAgora = new System.Windows.Forms.PictureBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.fileSystemWatcher = new System.IO.FileSystemWatcher();
            this.menuStrip1.SuspendLayout();
            this.pnlBackGround.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAgora)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTools,
            this.mnuData,
            this.mnuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(418, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRestartService,
            this.toolStripSeparator2,
            this.mnuConfigureServer,
            this.mnuConfigureHub,
            this.mnuActivateModule,
            this.toolStripSeparator3,
            this.mnuUpdateState});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(90, 20);
            this.mnuTools.Text = "Herramientas";
            // 
            // mnuRestartService
            // 
            this.mnuRestartService.Name = "mnuRestartService";
            this.mnuRestartService.Size = new System.Drawing.Size(225, 22);
            this.mnuRestartService.Text = "Reiniciar Servicio";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(222, 6);
            // 
            // mnuConfigureServer
            // 
            this.mnuConfigureServer.Name = "mnuConfigureServer";
            this.mnuConfigureServer.Size = new System.Drawing.Size(225, 22);
            this.mnuConfigureServer.Text = "Configurar Servidor";
            // 
            // mnuConfigureHub
            // 
            this.mnuConfigureHub.Name = "mnuConfigureHub";
            this.mnuConfigureHub.Size = new System.Drawing.Size(225, 22);
            this.mnuConfigureHub.Text = "Configurar Centralización";
            // 
            // mnuActivateModule
            // 
            this.mnuActivateModule.Name = "mnuActivateModule";
            this.mnuActivateModule.Size = new System.Drawing.Size(225, 22);
            this.mnuActivateModule.Text = "Activar Módulos Adicionales";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(222, 6);
            // 
            // mnuUpdateState
            // 
            this.mnuUpdateState.Name = "mnuUpdateState";
            this.mnuUpdateState.Size = new System.Drawing.Size(225, 22);
            this.mnuUpdateState.Text = "Actualizar Estado";
            // 
            // mnuData
            // 
            this.mnuData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDataAssistantConfigurator,
            this.toolStripSeparator1,
            this.mnuBackups});
            this.mnuData.Name = "mnuData";
            this.mnuData.Size = new System.Drawing.Size(49, 20);
            this.mnuData.Text = "Datos";
            // 
            // mnuDataAssistantConfigurator
            // 
            this.mnuDataAssistantConfigurator.Name = "mnuDataAssistantConfigurator";
            this.mnuDataAssistantConfigurator.Size = new System.Drawing.Size(215, 22);
            this.mnuDataAssistantConfigurator.Text = "Asistente de configuración";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(212, 6);
            // 
            // mnuBackups
            // 
            this.mnuBackups.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProgramOrCreateBackup,
            this.mnuRestoreBackupItem});
            this.mnuBackups.Name = "mnuBackups";
            this.mnuBackups.Size = new System.Drawing.Size(215, 22);
            this.mnuBackups.Text = "Copias de seguridad";
            // 
            // mnuProgramOrCreateBackup
            // 
            this.mnuProgramOrCreateBackup.Name = "mnuProgramOrCreateBackup";
            this.mnuProgramOrCreateBackup.Size = new System.Drawing.Size(163, 22);
            this.mnuProgramOrCreateBackup.Text = "Crear/Programar";
            // 
            // mnuRestoreBackupItem
            // 
            this.mnuRestoreBackupItem.Name = "mnuRestoreBackupItem";
            this.mnuRestoreBackupItem.Size = new System.Drawing.Size(163, 22);
            this.mnuRestoreBackupItem.Text = "Recuperar";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuShowHelp,
            this.toolStripSeparator4,
            this.mnuActivateLicense,
            this.toolStripSeparator6,
            this.mnuRemoteSupport,
            this.getLogFilesItem,
            this.toolStripSeparator5,
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(53, 20);
            this.mnuHelp.Text = "Ayuda";
            // 
            // mnuShowHelp
            // 
            this.mnuShowHelp.Name = "mnuShowHelp";
            this.mnuShowHelp.Size = new System.Drawing.Size(204, 22);
            this.mnuShowHelp.Text = "Contenido de la Ayuda";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuActivateLicense
            // 
            this.mnuActivateLicense.Name = "mnuActivateLicense";
            this.mnuActivateLicense.Size = new System.Drawing.Size(204, 22);
            this.mnuActivateLicense.Text = "Activar Licencia";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuRemoteSupport
            // 
            this.mnuRemoteSupport.Name = "mnuRemoteSupport";
            this.mnuRemoteSupport.Size = new System.Drawing.Size(204, 22);
            this.mnuRemoteSupport.Text = "Asistencia Remota";
            // 
            // getLogFilesItem
            // 
            this.getLogFilesItem.Name = "getLogFilesItem";
            this.getLogFilesItem.Size = new System.Drawing.Size(204, 22);
            this.getLogFilesItem.Text = "Preparar Ficheros de Log";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(204, 22);
            this.mnuAbout.Text = "Acerca de...";
            // 
            // notifyIcon
            // 
            this.notifyIcon.Text = "Servidor de Ágora";
            // 
            // pnlBackGround
            // 
            this.pnlBackGround.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlBackGround.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlBackGround.Controls.Add(this.panel2);
            this.pnlBackGround.Controls.Add(this.panel1);
            this.pnlBackGround.Controls.Add(this.pbAgora);
            this.pnlBackGround.Controls.Add(this.lblVersion);
            this.pnlBackGround.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBackGround.Location = new System.Drawing.Point(0, 24);
            this.pnlBackGround.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlBackGround.Name = "pnlBackGround";
            this.pnlBackGround.Size = new System.Drawing.Size(418, 440);
            this.pnlBackGround.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblBackupState);
            this.panel2.Controls.Add(this.lblBackups);
            this.panel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel2.Location = new System.Drawing.Point(9, 198);
            this.panel2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(396, 180);
            this.panel2.TabIndex = 23;
            // 
            // lblBackupState
            // 
            this.lblBackupState.AutoEllipsis = true;
            this.lblBackupState.Location = new System.Drawing.Point(9, 32);
            this.lblBackupState.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBackupState.Name = "lblBackupState";
            this.lblBackupState.Size = new System.Drawing.Size(383, 138);
            this.lblBackupState.TabIndex = 18;
            // 
            // lblBackups
            // 
            this.lblBackups.AutoSize = true;
            this.lblBackups.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblBackups.Location = new System.Drawing.Point(9, 9);
            this.lblBackups.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBackups.Name = "lblBackups";
            this.lblBackups.Size = new System.Drawing.Size(154, 16);
            this.lblBackups.TabIndex = 19;
            this.lblBackups.Text = "Copias de Seguridad";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblServerState);
            this.panel1.Controls.Add(this.lblService);
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(9, 9);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(396, 180);
            this.panel1.TabIndex = 22;
            // 
            // lblServerState
            // 
            this.lblServerState.AutoEllipsis = true;
            this.lblServerState.Location = new System.Drawing.Point(9, 32);
            this.lblServerState.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblServerState.Name = "lblServerState";
            this.lblServerState.Size = new System.Drawing.Size(383, 134);
            this.lblServerState.TabIndex = 15;
            // 
            // lblService
            // 
            this.lblService.AutoSize = true;
            this.lblService.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblService.Location = new System.Drawing.Point(9, 9);
            this.lblService.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblService.Name = "lblService";
            this.lblService.Size = new System.Drawing.Size(143, 16);
            this.lblService.TabIndex = 20;
            this.lblService.Text = "Estado del Servicio";
            // 
            // pbAgora
            // 
            this.pbAgora.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbAgora.Location = new System.Drawing.Point(303, 399);
            this.pbAgora.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pbAgora.Name = "pbAgora";
            this.pbAgora.Size = new System.Drawing.Size(105, 33);
            this.pbAgora.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbAgora.TabIndex = 21;
            this.pbAgora.TabStop = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(236, 19, 61);
            this.lblVersion.Location = new System.Drawing.Point(9, 404);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(50, 16);
            this.lblVersion.TabIndex = 13;
            this.lblVersion.Text = "label1";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusTimer
            // 
            this.statusTimer.Interval = 60000;
            this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
            // 
            // fileSystemWatcher
            // 
            this.fileSystemWatcher.EnableRaisingEvents = true;
            this.fileSystemWatcher.SynchronizingObject = this;
            // 
            // ServerMonitorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 464);
            this.Controls.Add(this.pnlBackGround);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerMonitorView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ágora - Estado del Servidor";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainView_FormClosing);
            this.Load += new System.EventHandler(this.ServerMonitorView_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlBackGround.ResumeLayout(false);
            this.pnlBackGround.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAgora)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    #region IView Members

        /// <summary>
        /// Explicit IView members forward straight to the Form's own DialogResult and ShowDialog,
        /// so callers that hold only the interface get standard modal behaviour.
        /// </summary>
        DialogResult IView.DialogResult
        {
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }

        DialogResult IView.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        DialogResult IView.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
