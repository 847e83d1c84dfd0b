/*
 * Activates a license by serial and checks whether a serial is already activated; this is the same
 * pair of calls ILicensingFacade declares.
 */
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ApplicationCore.License;

namespace CALVILIO.POS.ApplicationCore.Services {
    public interface ILicenseActivationService {
        void ActivateLicense(string serial);
        bool IsLicenseAlreadyActivated(string serial);
    }
}
