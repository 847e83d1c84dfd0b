/*
 * The view is bound to the settings together with whether server functionality is enabled.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.PosConfiguration.ServerConfiguration {
    
    public interface IServerConfigurationView : IView<IServerConfigurationPresenter> {
        void BindTo(PosSettings settings, bool isServerFunctionalityEnabled);
    }
}
