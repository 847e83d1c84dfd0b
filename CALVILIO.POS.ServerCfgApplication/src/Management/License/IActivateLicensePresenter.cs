/*
 * Presenter contract for license activation, returning the next action. The view calls it to
 * refresh licenses from an entered serial and owner, activate one serial, reactivate all licenses
 * for an owner, or cancel.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    public interface IActivateLicensePresenter : IPresenter<Result<NextAction>>
    {

        void RefreshLicenses(string introducedSerial, LicenseOwner introducedOwner);

        void Activate(bool isNewOwner, string serial, LicenseOwner owner);

        void Cancel();

        void ReactivateAllLicenses(LicenseOwner owner);
    }
}
