/*
 * Holds a distinct set of licenses and answers per-module questions such as count and latest
 * expiration. It also derives the overall license type. Every Add keeps one rule: once any
 * non-demo license is present, all demo licenses are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Infrastructure.Licensing
{
	public class LicenseContainer
	{
        private const string TYPE_POS = "POS";
        private const string TYPE_DEMO = "DEMO";
        /// <summary>
        /// Filled only through Add, so the duplicate and demo-removal rules also apply to licenses
        /// passed to the constructors.
        /// </summary>
        private readonly List<License> licenses;

		public LicenseContainer() : this(Enumerable.Empty<License>()) { }

        public LicenseContainer(params License[] licenses) : this((IEnumerable<License>)licenses) {}

		public LicenseContainer(IEnumerable<License> licenses)
		{
			this.licenses = new List<License>();
			foreach (var license in licenses)
				Add(license);

			// Set after the licenses are added.
			InstallationDate = DateTime.MinValue;
		}

		/// <summary>
		/// Get or sets the date this container was created. By default it's DateTime.Min value.
		/// </summary>
    	public DateTime InstallationDate { get; set; }

		public IEnumerable<License> GetLicenses()
		{
			// Hands out the internal list itself, not a copy, so later Add calls show through to
			// callers.
			return licenses.AsEnumerable();
		}

		public IEnumerable<string> GetModuleNames()
		{
            return licenses.Select(x => x.Module).Distinct();
		}

		public int GetCount(string module)
		{
			// License counts per module are what LicenseManager compares against its granted
			// machines.
			return licenses.Count(x => x.Module == module);
		}

        public DateTime? GetMaxExpirationDate(string module)
        {
            return licenses
                .Where(x => x.Module == module)
                .MaxOrDefault(x => x.ExpirationDate);
        }

        public void Add(License license)
        {
            // Duplicates are detected with the license's own equality and are ignored.
            if (licenses.Contains(license)) return;
            licenses.Add(license);
            RemoveDemoIsAnyRegularLicenseIsRegistered();
        }

        private void RemoveDemoIsAnyRegularLicenseIsRegistered()
        {
            // Example: if a demo license is added and then a regular one, only the regular one
            // remains. A demo license added later is removed straight away.
            if (licenses.Any(x => !x.IsDemo))
                licenses.RemoveAll(x => x.IsDemo);
        }

        public LicenseType LicenseType 
        {
            get
            {
                // A "POS" module wins over "DEMO"; with neither, the type is None.
                if (licenses.Any(x => x.Module == TYPE_POS))
                    return LicenseType.Full;

                return licenses.Any(x => x.Module == TYPE_DEMO) ? LicenseType.Demo : LicenseType.None;
            }
        }
	}
}
