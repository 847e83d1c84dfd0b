/*
 * Module activation contract ending in a Result with the next action. Most actions take the
 * ServerSettings being edited; EditMyAgoraUser returns its outcome through the out cancel flag,
 * and ConfigureIntegrationServices covers the integration part of the same settings.
 */
using CALVILIO.POS.ApplicationCore.Backup;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Licensing;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public interface IActivateModulesPresenter : IPresenter<Result<ConfigureNextAction>>
    {
        void ActivateModules(ServerSettings model);
        void SendTestEmail(ServerSettings model);
        void EditMyAgoraUser(MyAgoraUser user, out bool cancel);
        void Close();
        void ConfigureIntegrationServices(ServerSettings model);
    }
}
