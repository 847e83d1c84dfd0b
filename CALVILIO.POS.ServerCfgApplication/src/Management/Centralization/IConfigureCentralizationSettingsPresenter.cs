/*
 * Presenter contract for the centralization settings screen, returning the next action. The view
 * calls Save with edited settings, or Cancel.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Centralization
{
    public interface IConfigureCentralizationSettingsPresenter : IPresenter<Result<NextAction>>
    {
        void Cancel();

        void Save(ServerSettings newSettings);

    }
}
