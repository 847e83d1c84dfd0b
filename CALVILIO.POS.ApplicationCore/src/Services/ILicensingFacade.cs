/*
 * Single entry point to licensing: it reads the license container, activates and checks serials,
 * grants client licenses as the GrantedLicenseDTO arrays IClientLicenseChecker accepts, and lists
 * local licenses and registered module names.
 */
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using System.Collections.Generic;
using CALVILIO.POS.Infrastructure.Licensing;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface ILicensingFacade {
        LicenseContainerDTO GetLicenseContainer();
        void ActivateLicense(string serial);
        GrantedLicenseDTO[] GrantClientLicenses();
        bool IsLicenseAlreadyActivated(string serial);
        IEnumerable<LicenseContent> GetLocalLicenses();
        IEnumerable<string> GetRegisteredModules();
    }
}
