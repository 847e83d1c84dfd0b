/*
 * Shows the integration services dialog for the ServerSettings context and lets the view close it
 * with an OK result.
 */
namespace CALVILIO.POS.ServerCfgApplication.Management.Modules;

using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

public class ConfigureIntegrationServicesPresenter : PresenterWithContext<ServerSettings>, IConfigureIntegrationServicesPresenter {
    private readonly IConfigureIntegrationServicesView view;

    public ConfigureIntegrationServicesPresenter (IConfigureIntegrationServicesView view) {
        this.view = view;
    }

    /// <summary>
    /// Binding and attaching come before ShowOwnedDialog, so the view has its data and this
    /// presenter once shown.
    /// </summary>
    public override void Execute() {
        this.view.BindTo (this.Context);
        this.view.AttachPresenter (this);
        this.ShowOwnedDialog (this.view);
    }

    /// <summary>
    /// Only an OK result is ever set here.
    /// </summary>
    public void Close() {
        this.view.DialogResult = System.Windows.Forms.DialogResult.OK;
    }
}
