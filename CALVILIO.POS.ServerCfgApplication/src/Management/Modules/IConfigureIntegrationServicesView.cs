/*
 * Integration services view whose BindTo shows a ServerSettings model for editing.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{

    public interface IConfigureIntegrationServicesView : IView<IConfigureIntegrationServicesPresenter>
    {
        void BindTo(ServerSettings model);
    }
}
