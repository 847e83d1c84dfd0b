/*
 * Shows point-of-sale configuration status in a fixed-size window and passes the user's clicks on
 * to a presenter. The three-argument constructor builds the controls, wires the click handlers and
 * a Load handler that fills in localized texts and a placeholder backup state. AttachPresenter
 * must run before any click or close, because every handler and FormClosing call the presenter
 * directly. The presenter then pushes data in through ShowPosStatus, ShowServerStatus and
 * ShowBackupState, and the form disposes the presenter when it closes.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.PosConfiguration.Properties;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;

namespace CALVILIO.POS.PosConfiguration.Menu
{
    public class MenuView : Form, IMenuView
    {
        #region Construction

        /// <summary>
        /// Null until AttachPresenter is called. Every click handler and FormClosing dereference
        /// it.
        /// </summary>
        private IMenuViewPresenter presenter;
        /// <summary>
        /// Used with languageStore only by ShowPosStatus, which turns the stored default language
        /// code into a display name.
        /// </summary>
        private readonly ILanguageNameConverter converter;
        private readonly IDefaultApplicationLanguageStore languageStore;

        /// <summary>
        /// Builds the controls only: no handlers are wired, and converter and languageStore stay
        /// null.
        /// </summary>
        public MenuView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before handlers are
        /// attached to them.
        /// </summary>
        public MenuView(ILanguageNameConverter converter, ILanguageProvider languageProvider, IDefaultApplicationLanguageStore languageStore)
            : this()
        {
            this.converter = converter;
            this.languageStore = languageStore;

            // Localizing on Load replaces the designer's Spanish default texts each time the form
            // loads, after any earlier Show calls.
            Load += (x, y) => LocalizeView();
            btnConfigurePos.Click += OnConfigurePos;
            btnConfigureServer.Click += OnConfigureServer;
            lnkPendingUpdate.Click += OnUpdateApplication;
            lnkAdmin.Click += OnAdminLinkClick;
            lnkWebPos.Click += OnWebPosLinkClick;
            lblVersion.Click += OnVersionClick;
            // Runs after InitializeComponent, so the skin's icon replaces the designer icon.
            Icon = SkinManager.CurrentSkin.Icons.ApplicationIcon;
        }

        /// <summary>
        /// Clicking the version label opens the presenter's license information.
        /// </summary>
        private void OnVersionClick(object sender, EventArgs e)
        {
            presenter.ShowLicenseInfo();
        }

        private void OnAdminLinkClick(object sender, EventArgs e)
        {
            // Passes the link's current text, which ShowServerStatus builds as a URL; it is empty
            // when no server is set.
            presenter.LaunchAdmin(lnkAdmin.Text);
        }

        private void OnWebPosLinkClick(object sender, EventArgs e)
        {
            presenter.LaunchWebPos(lnkWebPos.Text);
        }

        private void OnUpdateApplication(object sender, EventArgs e)
        {
            // LocalizeView hides this link on Load, so this handler runs only if the link is made
            // visible again afterwards.
            presenter.UpdateServerApplication();
        }
        
        private void OnConfigureServer(object sender, EventArgs e)
        {
            // Shows the wait cursor while the presenter's configuration step runs.
            With.WaitCursor(
                () => presenter.ConfigureServer())
            .Invoke();
        }

        private void OnConfigurePos(object sender, EventArgs e)
        {
            // The presenter call is wrapped and runs only when Invoke is called, as in
            // OnConfigureServer.
            With.WaitCursor(
                ()=> presenter.ConfigurePos())
            .Invoke();
        }

        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.POS_SETTINGS);
            // The version comes from the application's product version and is not localized.
            lblVersion.Text = Application.ProductVersion;
            lblServerSection.Text = Localize.Text(Res.Cfg.POS_SETTINGS_SERVER_SECTION_LBL);
            lblPosSection.Text = Localize.Text(Res.Cfg.POS_SETTINGS_POS_SECTION_LBL);
            btnConfigurePos.Text = Localize.Text(Res.Cfg.POS_SETTINGS_CONFIGURE_BTN);
            lblOthersSection.Text = Localize.Text(Res.Cfg.POS_SETTINGS_BACKUP_SECTION_LBL);
            lblBackup.Text = Localize.Text(Res.Cfg.POS_SETTINGS_BACKUP_LBL);
            lblServer.Text = Localize.Text(Res.Cfg.POS_SETTINGS_SERVER_LBL);
            lblAdmin.Text = Localize.Text(Res.Cfg.POS_SETTINGS_ADMIN_LBL);
            lblWebPos.Text = Localize.Text(Res.Cfg.POS_SETTINGS_WEB_POS_LBL);
            lblPos.Text = Localize.Text(Res.Cfg.POS_SETTINGS_POS_LBL);
            lblLanguage.Text = Localize.Text(Res.Cfg.POS_SETTINGS_LANGUAGE_LBL);
            lblSkin.Text = Localize.Text(Res.Cfg.POS_SETTINGS_SKIN_LBL);
            lnkPendingUpdate.Visible = false;

            // Runs on every Load, so any backup state shown before the form loads is replaced by
            // this red "no info" placeholder.
            ShowBackupState(
            new BackupStateDTO
            {
                LastDate = null,
                LastResult = Localize.Text(Res.Msg.MSG_THERE_IS_NO_INFO_ABOUT_LAST_BACKUP),
                WarnUser = true
            });
        }

        #endregion

        #region IView

        /// <summary>
        /// Returns this same form, so callers can show or own the view as a Form.
        /// </summary>
        public Form AsForm()
        {
            return this;
        }

        #endregion

        #region IMenuView

        public void ShowPosStatus(string posStatus)
        {
            lblPosValue.Text = posStatus;
            // Throws a NullReferenceException when the form was built with the parameterless
            // constructor, because converter and languageStore are then null.
            lblLanguageValue.Text = converter.GetName(languageStore.GetDefaultLanguageCode());
            // Falls back to the first skin when none matches the selected name. SingleOrDefault
            // throws if two skins share that name, and indexing throws if there are no skins.
            lblSkinValue.Text = (SkinManager.GetAllSkins().SingleOrDefault(x => x.Name == SkinManager.GetSelectedSkinName()) ?? SkinManager.GetAllSkins()[0]).Name;
        }

        public void ShowServerStatus(PosSettings settings)
        {
            string text = (string.IsNullOrEmpty(settings.Server)) ? Localize.Text(Res.Msg.MSG_CONFIGURE_ADDRRESS_AND_SERVER_PORT) : settings.Server ?? "";
            lblServerValue.Text = text;

            lnkAdmin.Text = string.IsNullOrEmpty(settings.Server) ? "" : $"{(settings.EnableHttpAdminSSL ? "https" : "http")}://{settings.Server}:{settings.HttpAdminPort}";
            lnkWebPos.Text = string.IsNullOrEmpty(settings.Server) ? "" : $"{(settings.EnableHttpWebPosSSL ? "https" : "http")}://{settings.Server}:{settings.HttpWebPosPort}";
        }

        public void ShowBackupState(BackupStateDTO state)
        {
            // "d" gives the short date pattern of the current culture.
            lblLastBackupDate.Text = state.LastDate.HasValue ? state.LastDate.Value.ToString("d") : Localize.Text(Res.Cfg.POS_SETTINGS_NO_LAST_BACKUP_DATE_LBL);
            // LastResult is shown unchanged; the label is 40 pixels high, so longer messages wrap
            // onto a second line.
            lblBackupState.Text = state.LastResult;
            // Non-warning states take lblServerValue's colour instead of keeping the designer's
            // red.
            lblLastBackupDate.ForeColor = state.WarnUser ? Color.Red : lblServerValue.ForeColor;
            lblBackupState.ForeColor = state.WarnUser ? Color.Red : lblServerValue.ForeColor;
        }
            
        #endregion

        #region IMenuView

        public void AttachPresenter(IMenuViewPresenter presenter)
        {
            // Replaces any presenter attached before, without disposing it.
            this.presenter = presenter;
        }

        #endregion

        /// <summary>
        /// InitializeComponent wires this handler, so it runs whichever constructor was used and
        /// throws if no presenter was attached.
        /// </summary>
        private void MenuView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The presenter is disposed whenever this form closes.
            presenter.Dispose();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Label lblServerSection;
        private Panel panel1;
        private Label lblVersion;
        private Label lblPosValue;
        private Label lblServerValue;
        private Label lblLastBackupDate;
        private Label lblPosSection;
        private Panel pnlAdmin;
        private Button btnConfigureServer;
        private Button btnConfigurePos;
        private Panel panel2;
        private Label lblOthersSection;
        private Label lblServer;
        private LinkLabel lnkAdmin;
        private Label lblAdmin;
        private Label lblPos;
        private Label lblSkin;
        private Label lblLanguageValue;
        private Label lblLanguage;
        private Label lblBackup;
        private Label lblBackupState;
        private Label lblSkinValue;
        private LinkLabel lnkPendingUpdate;
        private LinkLabel lnkWebPos;
        private Label lblWebPos;

        /// <summary>
        /// When disposing is true, disposes the designer container if one exists, then lets the
        /// base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three white bordered panels stacked at y 8, 136 and 260 for server, POS and
        /// backup, with the version label and update link below. The Spanish texts here are
        /// defaults that LocalizeView overwrites, and the designer icon is replaced in the
        /// constructor. The form is fixed-size, always on top, hidden from the taskbar and centered
        /// on screen.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblServerSection = new Label();
            this.panel1 = new Panel();
            this.lnkWebPos = new LinkLabel();
            this.lblWebPos = new Label();
            this.lnkAdmin = new LinkLabel();
            this.lblAdmin = new Label();
            this.lblServer = new Label();
            this.btnConfigureServer = new Button();
            this.lblServerValue = new Label();
            this.lblVersion = new Label();
            this.lblLastBackupDate = new Label();
            this.lblPosValue = new Label();
            this.lblPosSection = new Label();
            this.pnlAdmin = new Panel();
            this.lblSkinValue = new Label();
            this.lblSkin = new Label();
            this.lblLanguageValue = new Label();
            this.lblLanguage = new Label();
            this.lblPos = new Label();
            this.btnConfigurePos = new Button();
            this.panel2 = new Panel();
            this.lblBackupState = new Label();
            this.lblBackup = new Label();
            this.lblOthersSection = new Label();
            this.lnkPendingUpdate = new LinkLabel();
            this.panel1.SuspendLayout();
            this.pnlAdmin.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblServerSection
            // 
            this.lblServerSection.AutoSize = true;
            this.lblServerSection.BackColor = Color.Transparent;
            this.lblServerSection.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblServerSection.Location = new Point(4, 8);
            this.lblServerSection.Name = "lblServerSection";
            this.lblServerSection.Size = new Size(66, 16);
            this.lblServerSection.TabIndex = 16;
            this.lblServerSection.Text = "Servidor";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lnkWebPos);
            this.panel1.Controls.Add(this.lblWebPos);
            this.panel1.Controls.Add(this.lnkAdmin);
            this.panel1.Controls.Add(this.lblAdmin);
            this.panel1.Controls.Add(this.lblServer);
            this.panel1.Controls.Add(this.btnConfigureServer);
            this.panel1.Controls.Add(this.lblServerSection);
            this.panel1.Controls.Add(this.lblServerValue);
            this.panel1.Location = new Point(8, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(349, 116);
            this.panel1.TabIndex = 20;
            // 
            // lnkWebPos
            // 
            this.lnkWebPos.AutoSize = true;
            this.lnkWebPos.Location = new Point(96, 87);
            this.lnkWebPos.Name = "lnkWebPos";
            this.lnkWebPos.Size = new Size(0, 13);
            this.lnkWebPos.TabIndex = 34;
            // 
            // lblWebPos
            // 
            this.lblWebPos.AutoEllipsis = true;
            this.lblWebPos.BackColor = Color.Transparent;
            this.lblWebPos.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblWebPos.ForeColor = SystemColors.ControlText;
            this.lblWebPos.Location = new Point(12, 87);
            this.lblWebPos.Name = "lblWebPos";
            this.lblWebPos.Size = new Size(80, 20);
            this.lblWebPos.TabIndex = 33;
            this.lblWebPos.Text = "Ágora Web:";
            // 
            // lnkAdmin
            // 
            this.lnkAdmin.AutoSize = true;
            this.lnkAdmin.Location = new Point(96, 60);
            this.lnkAdmin.Name = "lnkAdmin";
            this.lnkAdmin.Size = new Size(0, 13);
            this.lnkAdmin.TabIndex = 32;
            // 
            // lblAdmin
            // 
            this.lblAdmin.AutoEllipsis = true;
            this.lblAdmin.BackColor = Color.Transparent;
            this.lblAdmin.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblAdmin.ForeColor = SystemColors.ControlText;
            this.lblAdmin.Location = new Point(12, 60);
            this.lblAdmin.Name = "lblAdmin";
            this.lblAdmin.Size = new Size(80, 20);
            this.lblAdmin.TabIndex = 31;
            this.lblAdmin.Text = "Administración:";
            // 
            // lblServer
            // 
            this.lblServer.AutoEllipsis = true;
            this.lblServer.BackColor = Color.Transparent;
            this.lblServer.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblServer.ForeColor = SystemColors.ControlText;
            this.lblServer.Location = new Point(12, 32);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(70, 20);
            this.lblServer.TabIndex = 30;
            this.lblServer.Text = "Servidor:";
            // 
            // btnConfigureServer
            // 
            this.btnConfigureServer.BackColor = SystemColors.Control;
            this.btnConfigureServer.FlatStyle = FlatStyle.Flat;
            this.btnConfigureServer.Location = new Point(264, 28);
            this.btnConfigureServer.Name = "btnConfigureServer";
            this.btnConfigureServer.Size = new Size(75, 23);
            this.btnConfigureServer.TabIndex = 29;
            this.btnConfigureServer.Text = "Configurar";
            this.btnConfigureServer.UseVisualStyleBackColor = false;
            // 
            // lblServerValue
            // 
            this.lblServerValue.AutoEllipsis = true;
            this.lblServerValue.BackColor = Color.Transparent;
            this.lblServerValue.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblServerValue.ForeColor = SystemColors.ControlText;
            this.lblServerValue.Location = new Point(96, 32);
            this.lblServerValue.Name = "lblServerValue";
            this.lblServerValue.Size = new Size(160, 20);
            this.lblServerValue.TabIndex = 25;
            this.lblServerValue.Text = "<Ninguno>";
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblVersion.ForeColor = Color.FromArgb(236, 19, 61);
            this.lblVersion.Location = new Point(12, 374);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(60, 16);
            this.lblVersion.TabIndex = 22;
            this.lblVersion.Text = "Versión";
            this.lblVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLastBackupDate
            // 
            this.lblLastBackupDate.AutoEllipsis = true;
            this.lblLastBackupDate.BackColor = Color.Transparent;
            this.lblLastBackupDate.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblLastBackupDate.ForeColor = Color.Red;
            this.lblLastBackupDate.Location = new Point(96, 32);
            this.lblLastBackupDate.Name = "lblLastBackupDate";
            this.lblLastBackupDate.Size = new Size(248, 16);
            this.lblLastBackupDate.TabIndex = 30;
            this.lblLastBackupDate.Text = "<Ninguna>";
            // 
            // lblPosValue
            // 
            this.lblPosValue.AutoEllipsis = true;
            this.lblPosValue.BackColor = Color.Transparent;
            this.lblPosValue.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblPosValue.ForeColor = SystemColors.ControlText;
            this.lblPosValue.Location = new Point(96, 32);
            this.lblPosValue.Name = "lblPosValue";
            this.lblPosValue.Size = new Size(160, 16);
            this.lblPosValue.TabIndex = 26;
            this.lblPosValue.Text = "Conectando con el servidor...";
            // 
            // lblPosSection
            // 
            this.lblPosSection.AutoSize = true;
            this.lblPosSection.BackColor = Color.Transparent;
            this.lblPosSection.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblPosSection.Location = new Point(4, 7);
            this.lblPosSection.Name = "lblPosSection";
            this.lblPosSection.Size = new Size(112, 16);
            this.lblPosSection.TabIndex = 17;
            this.lblPosSection.Text = "Punto de Venta";
            // 
            // pnlAdmin
            // 
            this.pnlAdmin.BackColor = Color.White;
            this.pnlAdmin.BorderStyle = BorderStyle.FixedSingle;
            this.pnlAdmin.Controls.Add(this.lblSkinValue);
            this.pnlAdmin.Controls.Add(this.lblSkin);
            this.pnlAdmin.Controls.Add(this.lblLanguageValue);
            this.pnlAdmin.Controls.Add(this.lblLanguage);
            this.pnlAdmin.Controls.Add(this.lblPos);
            this.pnlAdmin.Controls.Add(this.btnConfigurePos);
            this.pnlAdmin.Controls.Add(this.lblPosSection);
            this.pnlAdmin.Controls.Add(this.lblPosValue);
            this.pnlAdmin.Location = new Point(8, 136);
            this.pnlAdmin.Name = "pnlAdmin";
            this.pnlAdmin.Size = new Size(349, 112);
            this.pnlAdmin.TabIndex = 21;
            // 
            // lblSkinValue
            // 
            this.lblSkinValue.AutoEllipsis = true;
            this.lblSkinValue.BackColor = Color.White;
            this.lblSkinValue.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblSkinValue.ForeColor = SystemColors.ControlText;
            this.lblSkinValue.Location = new Point(96, 83);
            this.lblSkinValue.Name = "lblSkinValue";
            this.lblSkinValue.Size = new Size(212, 16);
            this.lblSkinValue.TabIndex = 35;
            // 
            // lblSkin
            // 
            this.lblSkin.AutoEllipsis = true;
            this.lblSkin.BackColor = Color.Transparent;
            this.lblSkin.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblSkin.ForeColor = SystemColors.ControlText;
            this.lblSkin.Location = new Point(11, 83);
            this.lblSkin.Name = "lblSkin";
            this.lblSkin.Size = new Size(64, 16);
            this.lblSkin.TabIndex = 34;
            this.lblSkin.Text = "Gráficos:";
            // 
            // lblLanguageValue
            // 
            this.lblLanguageValue.AutoEllipsis = true;
            this.lblLanguageValue.BackColor = Color.White;
            this.lblLanguageValue.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblLanguageValue.ForeColor = SystemColors.ControlText;
            this.lblLanguageValue.Location = new Point(96, 58);
            this.lblLanguageValue.Name = "lblLanguageValue";
            this.lblLanguageValue.Size = new Size(156, 16);
            this.lblLanguageValue.TabIndex = 33;
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoEllipsis = true;
            this.lblLanguage.BackColor = Color.Transparent;
            this.lblLanguage.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblLanguage.ForeColor = SystemColors.ControlText;
            this.lblLanguage.Location = new Point(11, 58);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new Size(64, 16);
            this.lblLanguage.TabIndex = 32;
            this.lblLanguage.Text = "Idioma:";
            // 
            // lblPos
            // 
            this.lblPos.AutoEllipsis = true;
            this.lblPos.BackColor = Color.Transparent;
            this.lblPos.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblPos.ForeColor = SystemColors.ControlText;
            this.lblPos.Location = new Point(11, 32);
            this.lblPos.Name = "lblPos";
            this.lblPos.Size = new Size(64, 16);
            this.lblPos.TabIndex = 31;
            this.lblPos.Text = "TPV:";
            // 
            // btnConfigurePos
            // 
            this.btnConfigurePos.BackColor = SystemColors.Control;
            this.btnConfigurePos.FlatStyle = FlatStyle.Flat;
            this.btnConfigurePos.Location = new Point(264, 24);
            this.btnConfigurePos.Name = "btnConfigurePos";
            this.btnConfigurePos.Size = new Size(75, 23);
            this.btnConfigurePos.TabIndex = 30;
            this.btnConfigurePos.Text = "Configurar";
            this.btnConfigurePos.UseVisualStyleBackColor = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.White;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblBackupState);
            this.panel2.Controls.Add(this.lblBackup);
            this.panel2.Controls.Add(this.lblLastBackupDate);
            this.panel2.Controls.Add(this.lblOthersSection);
            this.panel2.Location = new Point(8, 260);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(349, 106);
            this.panel2.TabIndex = 29;
            // 
            // lblBackupState
            // 
            this.lblBackupState.Anchor = AnchorStyles.None;
            this.lblBackupState.BackColor = Color.Transparent;
            this.lblBackupState.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblBackupState.ForeColor = Color.Black;
            this.lblBackupState.Location = new Point(96, 56);
            this.lblBackupState.Name = "lblBackupState";
            this.lblBackupState.Size = new Size(248, 40);
            this.lblBackupState.TabIndex = 33;
            // 
            // lblBackup
            // 
            this.lblBackup.AutoEllipsis = true;
            this.lblBackup.BackColor = Color.Transparent;
            this.lblBackup.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.lblBackup.ForeColor = SystemColors.ControlText;
            this.lblBackup.Location = new Point(9, 32);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new Size(64, 16);
            this.lblBackup.TabIndex = 32;
            this.lblBackup.Text = "Backup:";
            // 
            // lblOthersSection
            // 
            this.lblOthersSection.AutoSize = true;
            this.lblOthersSection.BackColor = Color.Transparent;
            this.lblOthersSection.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblOthersSection.Location = new Point(4, 8);
            this.lblOthersSection.Name = "lblOthersSection";
            this.lblOthersSection.Size = new Size(154, 16);
            this.lblOthersSection.TabIndex = 17;
            this.lblOthersSection.Text = "Copias de Seguridad";
            // 
            // lnkPendingUpdate
            // 
            this.lnkPendingUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lnkPendingUpdate.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lnkPendingUpdate.Location = new Point(164, 375);
            this.lnkPendingUpdate.Name = "lnkPendingUpdate";
            this.lnkPendingUpdate.Size = new Size(189, 16);
            this.lnkPendingUpdate.TabIndex = 30;
            this.lnkPendingUpdate.TabStop = true;
            this.lnkPendingUpdate.Text = "Actualizar a la versión 2.2.2";
            this.lnkPendingUpdate.TextAlign = ContentAlignment.TopRight;
            // 
            // MenuView
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(365, 394);
            this.Controls.Add(this.lnkPendingUpdate);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlAdmin);
            this.DoubleBuffered = true;
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Resources.Agora;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Ágora - Configuración TPV";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.MenuView_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlAdmin.ResumeLayout(false);
            this.pnlAdmin.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
