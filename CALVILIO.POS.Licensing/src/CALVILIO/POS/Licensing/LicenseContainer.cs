/*
 * Holds the installed licenses and answers what the installation may use. Add keeps one license
 * per serial and refuses a license whose owner conflicts with the owner already present. It also
 * drops demo licenses as soon as any non-demo license exists. LicenseType is worked out from the
 * unexpired licenses on every read. It then decides which licenses count as valid or expired, how
 * many devices a module allows, and which workplace type applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Licensing
{
    public class LicenseContainer
    {
        private readonly List<License> licenses;


        public LicenseContainer() : this(new License[] { })
        {
        }

        public LicenseContainer(params License[] licenses)
            : this((IEnumerable<License>)licenses)
        {
        }

        public LicenseContainer(IEnumerable<License> licenses)
        {
            // Must exist before the loop, because Add reads Owner, which scans this list.
            this.licenses = new List<License>();
            foreach (License license in licenses)
            {
                this.Add(license);
            }
            // Set after the licenses are added. ClearAllLicenses leaves it untouched.
            InstallationDate = DateTime.MinValue;
        }

        public DateTime InstallationDate { get; set; }

        #region Licenses retrieving

        private IEnumerable<License> GetUnexpiredLicenses()
        {
            return this.licenses.Where(x => !x.IsExpired).AsEnumerable();
        }

        public IEnumerable<License> GetValidLicenses()
        {
            var unexpiredLicenses = GetUnexpiredLicenses();

            // In a Regular installation lite licenses are dropped, so a POSLite license loaded
            // next to a full one adds nothing to device counts.
            return LicenseType != LicenseType.Regular 
                ? unexpiredLicenses
                : unexpiredLicenses.Where(x => !x.IsLite);
        }

        public IEnumerable<License> GetExpiredLicenses()
        {
            // Except matches by serial through License.Equals. In Regular mode lite licenses are
            // removed here as well, so they appear in neither list.
            var expiredLicenses = GetAllLicenses().Except(this.GetValidLicenses());

            return LicenseType != LicenseType.Regular 
                ? expiredLicenses
                : expiredLicenses.Where(x => !x.IsLite);
        }

        public IEnumerable<License> GetAllLicenses()
        {
            return this.licenses.AsEnumerable();
        }
        #endregion Licenses retrieving

        public int GetCount(string module)
        {
            int count = GetValidLicenses().Sum(l => l.GetCount(module));
            if (module == LicenseModules.POSLite) count = Math.Min(count, 1);//por si hubieran + de una licencia lite cargada

            return count;
        }

        public DateTime? GetMaxExpirationDate(string module)
        {
            // Considers every license holding the module, expired ones included, so the result can
            // lie in the past.
            return this.licenses
                .Where(x => x.Contains(module))
                .MaxOrDefault(x => x.ExpirationDate);
        }

        public void Add(License license)
        {
            AssertOwnerIsCompatible(license);

            // Licenses with the same serial are equal, so a re-added license replaces the old copy
            // and moves to the end of the list.
            if (this.licenses.Contains(license))
            {
                this.licenses.Remove(license);
            }

            this.licenses.Add(license);

            // Runs after every add, so a demo license added while a non-demo license is present is
            // removed at once.
            RemoveDemoIsAnyRegularLicenseIsRegistered();
        }

        private void AssertOwnerIsCompatible(License license)
        {
            if (!license.Owner.IsTheSameAs(Owner))
            {
                throw new LicenseException(Localize.Text(Res.Msg.MSG_INVALID_LICENSE_BECAUSE_OWNER_IS_DIFFERENT, license.Serial), LicenseErrorType.AbortOperation);
            }
        }

        public LicenseOwner Owner
        {
            get
            {
                // Takes the owner of the first license that carries a CIF. With none, it returns
                // an empty owner, which IsTheSameAs accepts as matching anyone.
                return this.licenses.FirstOrDefault(x => !string.IsNullOrEmpty(x.Owner.Cif))
                    .ToMaybe().Convert(x => x.Owner).GetValueOr(new LicenseOwner());
            }
        }

        private void RemoveDemoIsAnyRegularLicenseIsRegistered()
        {
            if (licenses.Any(x => !x.IsDemo))
            {
                licenses.RemoveAll(x => x.IsDemo);
            }
        }

        /// <summary>
        /// Decides in this order. No unexpired license gives Invalid, and only demo licenses give
        /// Demo. At least one lite license, with every license lite-compatible, gives Lite.
        /// Anything else gives Regular, for example POSLite plus a license holding a module outside
        /// the lite list.
        /// </summary>
        public LicenseType LicenseType
        {
            get
            {
                License[] validLicenses = GetUnexpiredLicenses().ToArray();

                if (!validLicenses.Any()) return LicenseType.Invalid;

                if (validLicenses.All(x => x.IsDemo)) return LicenseType.Demo;

                bool isLite = validLicenses.Any(x => x.IsLite);
                if (isLite)
                {
                    var isLiteCompatible = validLicenses.All(x => x.IsLiteCompatible);
                    if (isLiteCompatible)
                    {
                        return LicenseType.Lite;
                    }
                }

                return LicenseType.Regular;
            }
        }


        public WorkplaceLicenseType GetWorkplaceLicenseType()
        {
            if (LicenseType == LicenseType.Invalid) return WorkplaceLicenseType.Unknown;
            if (LicenseType == LicenseType.Demo) return WorkplaceLicenseType.Demo;
            // Checked against valid licenses only, so in Regular mode the ignored lite licenses
            // cannot block a Bundle result.
            if (GetValidLicenses().All(x => x.IsBundle)) return WorkplaceLicenseType.Bundle;

            return WorkplaceLicenseType.Classic;
        }

        public void ClearAllLicenses()
        {
            licenses.Clear();
        }
    }
}
