/*
 * View of the integration services screen, filled by binding the ServerSettings.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public interface IConfigureIntegrationServicesView : IView<IConfigureIntegrationServicesPresenter>
    {
        void BindTo(ServerSettings model);
    }
}
