/*
 * A Windows Forms dialog collects an email and a password for the account and hands them to the
 * presenter. ConfigureView connects the Load, button, link and key events to handlers, and binds
 * the two text boxes to a MyAgoraUser model through a ScreenBinder checked by the injected
 * validator. OK or Enter copies the entries into the model and passes it to the presenter only
 * when that copy succeeds. Cancel and Escape call the presenter's Close, and the presenter decides
 * when DialogResult is set.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.Common.Validation;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using Button = System.Windows.Forms.Button;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using CommonRes = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    /// <summary>
    /// Besides AttachPresenter, the presenter needs only BindTo, which hands it a way to supply the
    /// model before the dialog is shown.
    /// </summary>
    public interface IEditMyAgoraUserView : IView<IEditMyAgoraUserPresenter>
    {
        void BindTo(MyAgoraUser user);
    }

    /// <summary>
    /// Dialog for entering the account credentials. Closing is driven by the presenter.
    /// </summary>
    public class EditMyAgoraUserView : AdminBaseForm, IEditMyAgoraUserView
    {
        /// <summary>
        /// Set only by AttachPresenter. Every handler except LocalizeView calls through this field.
        /// </summary>
        private IEditMyAgoraUserPresenter presenter;
        /// <summary>
        /// Created in ConfigureView. UpdateModel moves the text box values into the model and
        /// reports success as a bool. GetModel then returns that model.
        /// </summary>
        private ScreenBinder<MyAgoraUser> binder;

        /// <summary>
        /// Passed only to the ScreenBinder, which reports binding and validation errors through it.
        /// </summary>
        private readonly IErrorProvider errorProvider;
        private readonly IValidator<MyAgoraUser> validator;

        /// <summary>
        /// CS_NOCLOSE window class style. It disables the title-bar close button, so the dialog
        /// closes only through Cancel, Escape or a successful registration, and each of these goes
        /// through the presenter.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        private IContainer components;
        private GroupBox grpModules;
        private Button btnOk;
        private Button btnCancel;
        private TextBox txtMyAgoraPassword;
        private Label lblMyAgoraPassword;
        private TextBox txtMyAgoraUser;
        private Label lblMyAgoraUser;
        private Label lblMyAgoraInfo;
        private LinkLabel lnkResetPassword;

        /// <summary>
        /// Designer constructor. It skips ConfigureView, so no binder exists. BindTo needs an
        /// instance built with the constructor below.
        /// </summary>
        public EditMyAgoraUserView()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                // The OR keeps every class style the base form set and adds the no-close bit. For
                // example, a base value of 0x8 becomes 0x208.
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;

                return myCp;
            }
        }

        /// <summary>
        /// The call to this() creates the controls first, so ConfigureView can attach handlers and
        /// bindings to them.
        /// </summary>
        public EditMyAgoraUserView(IErrorProvider errorProvider, IValidator<MyAgoraUser> validator)
            : this()
        {
            this.errorProvider = errorProvider;
            this.validator = validator;

            ConfigureView();
        }

        /// <summary>
        /// Runs on Load and replaces the fixed captions set in InitializeComponent.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Cfg.EDIT_MY_AGORA_USER);
            grpModules.Text = Localize.Text(Cfg.EDIT_MY_AGORA_USER_GRP);
            lblMyAgoraInfo.Text = Localize.Text(Cfg.EDIT_MY_AGORA_USER_INFO_LBL);
            lblMyAgoraUser.Text = Localize.Text(Cfg.ACTIVATE_MODULES_MY_AGORA_USER_LBL) ;
            lblMyAgoraPassword.Text = Localize.Text(Cfg.ACTIVATE_MODULES_MY_AGORA_PASSWORD_LBL);            
            lnkResetPassword.Text = Localize.Text(Cfg.ACTIVATE_MODULES_MY_AGORA_RESET_PASSWORD_LBL);
            btnOk.Text = Localize.Text(CommonRes.OK_BTN);
            btnCancel.Text = Localize.Text(CommonRes.CANCEL_BTN);
        }

        private void ConfigureView()
        {
            // The binder has to exist before the Configure.The(binder) chain below uses it.
            binder = new ScreenBinder<MyAgoraUser>(errorProvider);

            // Enter and the OK button share one path, and Escape behaves like Cancel, so the
            // keyboard and the mouse give the same results.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor(RegisterUser))
                .And.On(lnkResetPassword).Click.Do(With.WaitCursor(() => presenter.ResetPassword()))
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.On(this).KeyDown(Keys.Return).Do(With.WaitCursor(RegisterUser))
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Email maps to txtMyAgoraUser and Password to txtMyAgoraPassword, and these two
            // properties are the only data the dialog edits.
            Configure.The(binder)
                .And.BindProperty(x => x.Email).To(txtMyAgoraUser)
                .And.BindProperty(x => x.Password).To(txtMyAgoraPassword)
                .And.ValidateWith(validator);
        }

        private void Cancel()
        {
            presenter.Close();
        }

        private void RegisterUser()
        {
            // When UpdateModel returns false, nothing is sent and the dialog stays open with the
            // entered values.
            if (binder.UpdateModel())
            {
                presenter.RegisterUser(binder.GetModel());
            }
        }

        #region IEditMyAgoraUserView Members

        public void AttachPresenter(IEditMyAgoraUserPresenter presenter)
        {
            this.presenter = presenter;
        }

        public void BindTo(MyAgoraUser model)
        {
            // This needs the binder, so it only works on an instance built with the injected
            // constructor.
            binder.BindTo(model);
        }

        #endregion

        #region Dispose

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name = "disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check makes this branch a
            // no-op.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Each SetChildIndex(x, 0) at the end moves x to the front. Because btnOk is moved last,
        /// the final order is btnOk, btnCancel, grpModules. The Spanish captions set here are
        /// overwritten by LocalizeView on Load.
        /// </summary>
        private void InitializeComponent()
        {
            grpModules = new GroupBox();
            txtMyAgoraPassword = new TextBox();
            lblMyAgoraPassword = new Label();
            txtMyAgoraUser = new TextBox();
            lblMyAgoraUser = new Label();
            lblMyAgoraInfo = new Label();
            btnOk = new Button();
            btnCancel = new Button();
            lnkResetPassword = new LinkLabel();
            grpModules.SuspendLayout();
            SuspendLayout();
            // 
            // grpModules
            // 
            grpModules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpModules.Controls.Add(lnkResetPassword);
            grpModules.Controls.Add(txtMyAgoraPassword);
            grpModules.Controls.Add(lblMyAgoraPassword);
            grpModules.Controls.Add(txtMyAgoraUser);
            grpModules.Controls.Add(lblMyAgoraUser);
            grpModules.Controls.Add(lblMyAgoraInfo);
            grpModules.Location = new System.Drawing.Point(4, 4);
            grpModules.Name = "grpModules";
            grpModules.Size = new System.Drawing.Size(397, 135);
            grpModules.TabIndex = 0;
            grpModules.TabStop = false;
            grpModules.Text = "Cuenta";
            // 
            // txtMyAgoraPassword
            // 
            txtMyAgoraPassword.BorderStyle = BorderStyle.FixedSingle;
            txtMyAgoraPassword.Location = new System.Drawing.Point(162, 80);
            txtMyAgoraPassword.Name = "txtMyAgoraPassword";
            txtMyAgoraPassword.PasswordChar = '*';
            txtMyAgoraPassword.Size = new System.Drawing.Size(188, 20);
            txtMyAgoraPassword.TabIndex = 62;
            // 
            // lblMyAgoraPassword
            // 
            lblMyAgoraPassword.AutoSize = true;
            lblMyAgoraPassword.Location = new System.Drawing.Point(46, 84);
            lblMyAgoraPassword.Name = "lblMyAgoraPassword";
            lblMyAgoraPassword.Size = new System.Drawing.Size(112, 13);
            lblMyAgoraPassword.TabIndex = 60;
            lblMyAgoraPassword.Text = "Contraseña My Ágora:";
            // 
            // txtMyAgoraUser
            // 
            txtMyAgoraUser.BorderStyle = BorderStyle.FixedSingle;
            txtMyAgoraUser.Location = new System.Drawing.Point(162, 56);
            txtMyAgoraUser.Name = "txtMyAgoraUser";
            txtMyAgoraUser.Size = new System.Drawing.Size(188, 20);
            txtMyAgoraUser.TabIndex = 57;
            // 
            // lblMyAgoraUser
            //             
            lblMyAgoraUser.AutoSize = true;
            lblMyAgoraUser.Location = new System.Drawing.Point(46, 60);
            lblMyAgoraUser.Name = "lblMyAgoraUser";
            lblMyAgoraUser.Size = new System.Drawing.Size(96, 13);
            lblMyAgoraUser.TabIndex = 59;
            lblMyAgoraUser.Text = "Correo eléctronico:";
            // 
            // lblMyAgoraInfo
            // 
            lblMyAgoraInfo.Location = new System.Drawing.Point(12, 20);
            lblMyAgoraInfo.Name = "lblMyAgoraInfo";
            lblMyAgoraInfo.Size = new System.Drawing.Size(380, 32);
            lblMyAgoraInfo.TabIndex = 58;
            lblMyAgoraInfo.Text = "Introduzca una cuenta de My Ágora. Si no existe, se creará una nueva cuenta con los datos proporcionados.";
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.BackColor = System.Drawing.SystemColors.Control;
            btnOk.FlatStyle = FlatStyle.Flat;
            btnOk.Location = new System.Drawing.Point(241, 144);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "Aceptar";
            btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = System.Drawing.SystemColors.Control;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Location = new System.Drawing.Point(321, 144);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancelar";
            btnCancel.UseVisualStyleBackColor = false;
            // 
            // lnkResetPassword
            // 
            lnkResetPassword.AutoSize = true;
            lnkResetPassword.Location = new System.Drawing.Point(164, 108);
            lnkResetPassword.Name = "lnkResetPassword";
            lnkResetPassword.Size = new System.Drawing.Size(133, 13);
            lnkResetPassword.TabIndex = 63;
            lnkResetPassword.TabStop = true;
            lnkResetPassword.Text = "He olvidado mi contraseña";            
            // 
            // EditMyAgoraUserView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(404, 172);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Controls.Add(grpModules);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditMyAgoraUserView";
            ShowInTaskbar = false;
            ShowKeyboardButton = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Editar Cuenta My Ágora";
            Controls.SetChildIndex(grpModules, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(btnOk, 0);
            grpModules.ResumeLayout(false);
            grpModules.PerformLayout();
            ResumeLayout(false);
            
        }
    }
}
