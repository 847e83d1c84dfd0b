/*
 * Client license check contract over granted license DTOs: Initialize takes the starting set,
 * Validate takes a newer set, and NotifyLicenseViolation receives the revoked licenses as strings.
 */
using CALVILIO.POS.ApplicationCore.License;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Infrastructure.Licensing;
using System.Collections.Generic;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.ApplicationCore.Services {
    public interface IClientLicenseChecker {
        void Initialize(GrantedLicenseDTO[] licenses);
        void Validate(GrantedLicenseDTO[] newLicenses);
        void NotifyLicenseViolation(IEnumerable<string> revokedLicenses);
    }
}
