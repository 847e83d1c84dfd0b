/*
 * Module activation view, bound to a ServerSettings model through BindTo.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    public interface IActivateModulesView : IView<IActivateModulesPresenter>
    {
        void BindTo(ServerSettings settings);
    }
}
