/*
 * View of the module activation screen; BindTo fills it from a ServerSettings object, the same
 * type the presenter's actions take.
 */
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public interface IActivateModulesView : IView<IActivateModulesPresenter>
    {
        void BindTo(ServerSettings settings);
    }
}
