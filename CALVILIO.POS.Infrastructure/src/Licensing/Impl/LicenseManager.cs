/*
 * Tracks, in memory, which machines hold a license for each module, and grants new machines until
 * the container's license count for that module is used up. Demo containers grant every request
 * without recording it.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Infrastructure.Licensing.Impl
{
    public class LicenseManager : CALVILIO.POS.Licensing.ILicenseManager
    {
        /// <summary>
        /// Maps each module to the machine ids already granted; the map lives only as long as this
        /// instance.
        /// </summary>
        private readonly IDictionary<string, ISet<string>> licensesToGrantedMachines;
		private readonly LicenseContainer licenseContainer;

        public LicenseManager(LicenseContainer licenseContainer)
        {
            this.licenseContainer = licenseContainer;
            licensesToGrantedMachines = new Dictionary<string, ISet<string>>();
        }

    	/// <summary>
    	/// Creates an empty set the first time a module is seen, so even a plain lookup adds an
    	/// entry.
    	/// </summary>
    	private ISet<string> GetGrantedMachines(string module)
    	{
			if (!licensesToGrantedMachines.ContainsKey(module))
				licensesToGrantedMachines.Add(module, new HashSet<string>());

			return licensesToGrantedMachines[module];
    	}

        public int GetTotalLicenses(string module)
        {
        	// Demo returns int.MaxValue; otherwise the count is the number of licenses in the
        	// container for that module.
        	return licenseContainer.LicenseType == LicenseType.Demo ? int.MaxValue : licenseContainer.GetCount(module);
        }

        public bool RequestLicense(string module, string machineId)
        {
            if (IsAlreadyGranted(module, machineId)) return true;

            if (IsDemo) return true;

			var grantedMachines = GetGrantedMachines(module);
            var totalLicenses = GetTotalLicenses(module);

			// Example: with a count of 2 and two machines already granted, a third machine gets
			// false, while either of the first two gets true at the earlier check.
			if (totalLicenses <= ((ICollection<string>)grantedMachines).Count) return false;

            grantedMachines.Add(machineId);
			return true;
        }

        public bool IsLite => licenseContainer.LicenseType == LicenseType.Lite;

        public bool IsDemo => licenseContainer.LicenseType == LicenseType.Demo;

    	private bool IsAlreadyGranted(string module, string machineId)
        {
			return ((ICollection<string>)GetGrantedMachines(module)).Contains(machineId);
        }
    }
}
