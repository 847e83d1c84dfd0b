/*
 * License activation contract whose Result carries the next action, None or RestartService. The
 * view drives it through Activate with a serial, Cancel, or ShowHowToGetALicense.
 */
using CALVILIO.POS.ApplicationCore.Backup;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Licensing;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Licensing.DTOs;
using log4net;

namespace CALVILIO.POS.ApplicationCore.License
{
    public interface IActivateLicensePresenter : IPresenter<Result<ConfigureNextAction>>
    {
        void Activate(string serial);
        void Cancel();
        void ShowHowToGetALicense();
    }
}
