/*
 * Builds a snapshot of the server's license container for a client: owner data, valid and expired
 * licenses, a bundle expiration date and a machine id. ToDTO copies each license, and
 * AddStatusInfo then tags it, dispatching on licensing mode to set a Status of OK, Warning or
 * Error plus a localized message. The status helpers read today's date from SystemTime, so a
 * license's reported status can change from one day to the next with no stored change.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Licensing
{
    public class GetLicenseContainerHandler
        : AutoCommitMessageHandler<GetLicenseContainerRequest>
    {
        private readonly LicenseContainer licenseContainer;
        private readonly IMachineIdGenerator idGenerator;

        public GetLicenseContainerHandler(LicenseContainer licenseContainer, IMachineIdGenerator idGenerator)
        {
            this.licenseContainer = licenseContainer;
            this.idGenerator = idGenerator;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetLicenseContainerRequest request)
        {
            var validLicenses = licenseContainer.GetValidLicenses().Select(ToDTO).ToArray();
            var expiredLicenses = licenseContainer.GetExpiredLicenses().Select(ToDTO).ToArray();
            var allLicenses = expiredLicenses.Concat(validLicenses).ToArray();
            // The bundle date is shown only when some license, valid or expired, is a bundle and
            // at least one valid license is temporary. The two conditions may be met by different
            // licenses.
            var hasTemporaryLicenses =
                allLicenses.Any(x => x.IsBundle) && validLicenses.Any(x => x.LicensingMode == LicensingMode.Temporary);
            // TemporaryBundleExpirationDate is the latest ExpirationDate across all licenses,
            // expired and non-temporary ones included. For example, an expired bundle, a valid
            // temporary license ending this month and a valid subscription ending next year give
            // the subscription's date.
            var response = new GetLicenseContainerResponse
                           {
                               Container = new LicenseContainerDTO
                                           {
                                               Type = licenseContainer.LicenseType,
                                               OwnerFiscalName = licenseContainer.Owner.FiscalName,
                                               OwnerEmail = licenseContainer.Owner.Email,
                                               OwnerCif = licenseContainer.Owner.Cif,
                                               Licenses = validLicenses,
                                               ExpiredLicenses = expiredLicenses,
                                               TemporaryBundleExpirationDate =
                                                   !hasTemporaryLicenses
                                                       ? (DateTime?)null
                                                       : allLicenses.MaxOrDefault(x => x.ExpirationDate.Value)
                                           }
                           };

            // The machine id comes from the server's generator at request time, not from the
            // request.
            response.Container.MachineId = idGenerator.Generate();

            return response;
        }

        /// <summary>
        /// Builds fresh DTOs for the license and its modules, so the status fields set afterwards
        /// are written on the DTO only.
        /// </summary>
        private static LicenseDTO ToDTO(License license)
        {
            return AddStatusInfo(new LicenseDTO
                                 {
                                     Product = license.Product,
                                     Serial = license.Serial,
                                     ExpirationDate = license.ExpirationDate,
                                     IsBundle = license.IsBundle,
                                     LicensingMode = license.LicensingMode,
                                     Modules = license.Modules
                                                      .Select(x => new LicenseModuleDTO
                                                                   {
                                                                       Name = x.Name,
                                                                       Quantity = x.Quantity
                                                                   })
                                                      .ToArray()
                                 });
        }

        /// <summary>
        /// Any licensing mode other than these three throws, which fails the whole response rather
        /// than skipping that one license.
        /// </summary>
        private static LicenseDTO AddStatusInfo(LicenseDTO license)
        {
            switch (license.LicensingMode)
            {
                case LicensingMode.Perpetual:
                    return AddStatusToPerpetual(license);
                case LicensingMode.Subscription:
                    return AddStatusToSubscription(license);
                case LicensingMode.Temporary:
                    return AddStatusToTemporary(license);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static LicenseDTO AddStatusToTemporary(LicenseDTO license)
        {
            // This repeats the dispatch in AddStatusInfo and only matters if the helper is called
            // directly.
            CALVILIO.Common.DBC.Check.Require(license.LicensingMode == LicensingMode.Temporary, "La licencia debe ser temporal");

            // Expiry is tested before the seven-day window, so a past date gives Error, never
            // Warning. Warning and OK share the same message here and differ only in Status.
            if (IsExpired(license))
            {
                license.Status = LicenseStatus.Error;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_TEMPORARY_EXPIRED, license.ExpirationDate);
            }
            else if (IsNearlyExpired(license))
            {
                license.Status = LicenseStatus.Warning;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_TEMPORARY_VALID, license.ExpirationDate);
            }
            else
            {
                license.Status = LicenseStatus.OK;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_TEMPORARY_VALID, license.ExpirationDate);
            }

            return license;
        }

        private static LicenseDTO AddStatusToSubscription(LicenseDTO license)
        {
            CALVILIO.Common.DBC.Check.Require(license.LicensingMode == LicensingMode.Subscription, "La licencia debe ser de suscripción");

            // The revocation marker is compared first, so a revoked subscription is reported as
            // revoked whatever IsExpired would say about the marker date.
            if (license.ExpirationDate == License.INVALIDATED_LICENSE_EXPIRATION_DATE)
            {
                license.Status = LicenseStatus.Error;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_SUBSCRIPTION_REVOKED);
            }
            else if (IsExpired(license))
            {
                license.Status = LicenseStatus.Error;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_SUBSCRIPTION_EXPIRED, license.ExpirationDate);
            }
            else if (IsNearlyExpired(license))
            {
                license.Status = LicenseStatus.Warning;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_SUBSCRIPTION_NEARLY_EXPIRED, license.ExpirationDate);
            }
            else
            {
                license.Status = LicenseStatus.OK;
                license.StatusInfo = Localize.Text(Res.Msg.MSG_LICENSE_STATUS_SUBSCRIPTION_VALID);
            }

            return license;
        }

        private static LicenseDTO AddStatusToPerpetual(LicenseDTO license)
        {
            CALVILIO.Common.DBC.Check.Require(license.LicensingMode == LicensingMode.Perpetual, "La licencia debe ser perpetua");

            // Perpetual licenses are never date-checked and always report OK with an empty
            // message.
            license.Status = LicenseStatus.OK;
            license.StatusInfo = string.Empty;

            return license;
        }

        private static bool IsExpired(LicenseDTO license)
        {
            // What counts as expired, including any handling of a missing date, is decided by
            // License.IsExpiredDate against today's date.
            return License.IsExpiredDate(CALVILIO.Common.System.SystemTime.Today(), license.ExpirationDate);
        }

        private static bool IsNearlyExpired(LicenseDTO license)
        {
            const int days = 7;
            var nerarlyExpiredDate = CALVILIO.Common.System.SystemTime.Today().AddDays(days);

            // A null date is never nearly expired. With today on the 10th the limit is the 17th: a
            // date on the 15th gives true, and the 17th or later gives false. Past dates also give
            // true, which is why callers test IsExpired first.
            return license.ExpirationDate != null && license.ExpirationDate < nerarlyExpiredDate;
        }
    }
}
