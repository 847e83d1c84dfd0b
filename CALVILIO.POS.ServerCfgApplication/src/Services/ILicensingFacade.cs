/*
 * Single entry point for licensing. It reads the license and version container, activates or
 * checks a serial, lists local licenses and enabled modules, and guesses the edition.
 * IsProbablyBundle also returns the current bundle names through an out array.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface ILicensingFacade
    {
        LicenseContainerDTO GetLicenseAndVersionContainer();

        void ActivateLicense(string serial, LicenseOwner owner);

        bool IsLicenseAlreadyActivated(string serial);

        IEnumerable<LicenseContent> GetLocalLicenses();

        IEnumerable<string> GetEnabledModules();

		bool IsProbablyLite();

		bool IsProbablyBundle(out string[] currentBundles);

		bool IsProbablyDemo();
    }
}
