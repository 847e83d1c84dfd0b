/*
 * Decides whether a workplace may connect to the hub under the current licenses. A Hub license
 * must exist. The server is in bundle mode when it holds HubClientBundle licenses and is not a
 * demo, and in that mode the workplace must request a Bundle license. The license count for the
 * active code is then compared with the workplace's position among active workplaces ordered by
 * id, so the lowest ids take the available seats first.
 */
using System;
using System.Collections.Generic;
using NHibernate.Criterion;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.Services
{
    public class WorkplaceLicenseChecker : IWorkplaceLicenseChecker
    {
        public WorkplaceLicenseChecker(ILicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public bool CanConnect(Workplace workplace, WorkplaceLicenseType licenseType)
        {
            EnsureHubLicenseExists();

            bool requiresWorkplaceBundleLicense = GetRequiresWorkplaceBundleLicense();

            if (requiresWorkplaceBundleLicense && !licenseType.IsIn(WorkplaceLicenseType.Bundle, WorkplaceLicenseType.Bundle)) {
                return false;
            }

            var avalaibleLicenses = GetAvalaibleLicenses(requiresWorkplaceBundleLicense);
            // Example: active workplace ids 3, 7 and 9 with 2 licenses give positions 0, 1 and 2,
            // so 3 and 7 connect and 9 is refused. A deleted workplace, or one with communications
            // disabled, is not in the list and fails the Ensure check.
            var position = GetWorkplaceIds().IndexOf(workplace.Id);

            Check.Ensure(position >= 0, $"El local con Id {workplace.Id} no existe en la base de datos");

            return position < avalaibleLicenses;
        }

        private int GetAvalaibleLicenses(bool requiresWorkplaceBundleLicense)
        {
            const string WORKPLACE_LICENSE_CODE = "HubClient";
            const string WORKPLACE_BUNDLE_LICENSE_CODE = "HubClientBundle";

            return licenseManager.GetTotalLicenses(requiresWorkplaceBundleLicense ? WORKPLACE_BUNDLE_LICENSE_CODE : WORKPLACE_LICENSE_CODE);
        }

        private bool GetRequiresWorkplaceBundleLicense()
        {
            const string WORKPLACE_LICENSE_CODE = "HubClient";
            const string WORKPLACE_BUNDLE_LICENSE_CODE = "HubClientBundle";

            // A demo never uses bundle mode, so it counts HubClient licenses instead.
            if (licenseManager.IsDemo) return false;
            bool hasClientLicense = licenseManager.GetTotalLicenses(WORKPLACE_LICENSE_CODE) > 0;
            bool hasClientBundleLicense = licenseManager.GetTotalLicenses(WORKPLACE_BUNDLE_LICENSE_CODE) > 0;

            Check.Assert(!(hasClientLicense && hasClientBundleLicense), "No se pueden mezclar licencias de HubClient y HubClientBundle en el mismo servidor. Las licencias de HubClientBundle nunca deberían venderse sueltas, y los planes nunca deberían incluir de ambos tipos.");

            return hasClientBundleLicense;
        }

        private void EnsureHubLicenseExists()
        {
            const string HUB_LICENSE_CODE = "Hub";

            // A missing Hub license raises a LicenseException of type KillApplication rather than
            // returning false.
            if (licenseManager.GetTotalLicenses(HUB_LICENSE_CODE) == 0) {
                throw new LicenseException(Localize.Text(Res.Msg.MSG_THERE_IS_NOT_HUB_LICENSE), LicenseErrorType.KillApplication);
            }
        }

        /// <summary>
        /// Reads through the current NHibernate session, so a unit of work must be open. The method
        /// is virtual, so subclasses can supply the ids another way.
        /// </summary>
        protected virtual IList<int> GetWorkplaceIds()
        {
            return Stack.Persistence.UnitOfWork.CurrentSession.QueryOver<Workplace>()
                .Where(x => x.DeletionDate == null && x.EnableCommunications == true)
                .Select(x => x.Id)
                .OrderBy(x => x.Id).Asc
                .List<int>();
        }

        private readonly ILicenseManager licenseManager;
    }
}
