using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Licensing.DTOs
{
    /// <summary>
    /// Information about the license and last version for the application
    /// </summary>
    public class LicenseAndVersionContainerDTO
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LicenseAndVersionContainerDTO()
        {
            // Both parts are created up front, so readers need no null checks even when no license
            // or version data was loaded.
            LicenseContainer = new LicenseContainerDTO();
            VersionContainer = new LastVersionContainerDTO();
        }

        /// <summary>
        /// License information
        /// </summary>
        public LicenseContainerDTO LicenseContainer { get; set; }

        /// <summary>
        /// Version information
        /// </summary>
        public LastVersionContainerDTO VersionContainer { get; set; }
    }
}
