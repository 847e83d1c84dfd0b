/*
 * Supplies an IActivateModulesView for opening the module activation screen.
 */
using CALVILIO.POS.ServerCfgApplication.Management.Modules;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface IActivateModulesViewFactory
    {
        IActivateModulesView Create();
    }
}
