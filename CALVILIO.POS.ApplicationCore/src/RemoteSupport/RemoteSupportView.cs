/*
 * Windows Forms dialog that shows the remote support conditions and passes Escape, Close and
 * Connect on to an attached presenter. The handlers are wired in the constructor, but the
 * presenter only arrives later through AttachPresenter. It must therefore be attached before the
 * user can act on the form, because every handler calls into it. The texts come from localization
 * resources when the form loads and replace the designer defaults.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.ApplicationCore.UI;
using System.Windows.Forms;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.ApplicationCore.RemoteSupport
{
    /// <summary>
    /// Vista de la sistencia remota
    /// </summary>
    public partial class RemoteSupportView : AdminBaseForm, IRemoteSupportView
    {
        private IRemoteSupportPresenter presenter;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteSupportView() : base()
        {
            this.InitializeComponent();
            ConfigureView();
            // This is set after InitializeComponent so that it overrides the true value the
            // designer assigns.
            ShowKeyboardButton = false;
        }

        /// <summary>
        /// Localización
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.REMOTE_SUPPORT);
            grpRemoteSupport.Text = Localize.Text(Res.Cfg.REMOTE_SUPPORT_GRP);
            lblRemoteSupportConditions.Text = Localize.Text(Res.Cfg.REMOTE_SUPPORT_CONDITIONS_LBL);
            btnConnect.Text = Localize.Text(Res.Cfg.REMOTE_SUPPORT_CONNECT_BTN);
            btnClose.Text = Localize.Text(Res.Common.CLOSE_BTN);
        }

        /// <summary>
        /// Enlaza el presentador con la vista
        /// </summary>
        public void AttachPresenter(IRemoteSupportPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Configura la vista añadiéndole todos los eventos que necesitará
        /// </summary>
        private void ConfigureView()
        {
            // Each lambda reads the presenter field when the event fires, not when it is wired,
            // which is why attaching the presenter after construction works. Load runs
            // LocalizeView, so the localized texts are applied only once the form is about to be
            // shown.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(this).KeyDown(Keys.Escape).Do(() => presenter.Cancel())
                .And.On(btnClose).Click.Do(() => presenter.Cancel())
                .And.On(btnConnect).Click.Do(() => presenter.Connect())
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);
        }
    }
}
