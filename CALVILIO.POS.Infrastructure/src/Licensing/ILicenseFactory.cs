/*
 * Builds License objects from XML, checking them against the valid machine IDs and against the
 * installation and current dates.
 */
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Infrastructure.Licensing
{
    public interface ILicenseFactory
    {
        IEnumerable<License> CreateFrom(string xml, IEnumerable<string> validMachineIds, DateTime installationDate, DateTime currentDate);
    }
}
