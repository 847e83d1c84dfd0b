/*
 * Centralization settings view whose BindTo shows the given server settings for editing.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Centralization
{
    public interface IConfigureCentralizationSettingsView : IView<IConfigureCentralizationSettingsPresenter>
    {
        void BindTo(ServerSettings settings);
    }
}
