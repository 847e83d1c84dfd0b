/*
 * Upgrade confirmation dialog that shows the pending version and its change log as HTML, and
 * forwards the user's choice to an IApplyPendingUpgradePresenter. The constructor builds the
 * controls and wires the events. AttachPresenter must be called before any button or key press,
 * since the handlers read the presenter field only when they fire.
 */
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UpdateApplication;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Update;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using System;
using System.Windows.Forms;
namespace CALVILIO.POS.ApplicationCore.UpdateApplication {
  public partial class ChangeLogView : AdminBaseForm, IChangeLogView {
    private IApplyPendingUpgradePresenter presenter;

    public ChangeLogView() {
      InitializeComponent();
      ConfigureView();
    }

    /// <summary>
    /// Update triggers UpgradeSystem, while Cancel and the Escape character both trigger Cancel;
    /// Load runs LocalizeView.
    /// </summary>
    private void ConfigureView() {
      Configure.TheScreen()
        .And.On(this).Load.Do(LocalizeView)
        .And.On(this.btnCancel).Click.Do(() => presenter.Cancel())
        .And.On(this.btnUpdate).Click.Do(() => presenter.UpgradeSystem())
        .And.On(this).KeyPress('\u001B').Do(() => presenter.Cancel())
        .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);
    }

    private void LocalizeView() {
      this.Text = Localize.Text(Res.Cfg.CHANGE_LOG);
      this.grbxChangeLog.Text = Localize.Text(Res.Cfg.CHANGE_LOG_GRP);
      this.lblInformation.Text = Localize.Text(Res.Cfg.CHANGE_LOG_INFORMATION_LBL);
      this.btnUpdate.Text = Localize.Text(Res.Cfg.CHANGE_LOG_UPDATE_BTN);
      this.btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
    }

    public void AttachPresenter(IApplyPendingUpgradePresenter presenter) {
      this.presenter = presenter;
    }

    /// <summary>
    /// LocalizeView sets lblInformation again on Load without the version, so the version stays
    /// visible only if BindTo runs after Load. DocumentText renders the change log content as HTML.
    /// </summary>
    public void BindTo(PendingUpgrade pendingUpgrade) {
      this.lblInformation.Text = Localize.Text(Res.Cfg.CHANGE_LOG_INFORMATION_LBL,pendingUpgrade.Version);  
      this.webBrowser.DocumentText = pendingUpgrade.ChangeLogContent;
    }
  }
}
