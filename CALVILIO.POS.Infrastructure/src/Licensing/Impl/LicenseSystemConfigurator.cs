using CALVILIO.Common.System;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Infrastructure.Licensing.Impl
{
    /// <summary>
    /// Loads the licences installed on this machine (the local licence store) into the container,
    /// each one checked by the licence factory against this machine's valid ids.
    /// </summary>
    public class LicenseSystemConfigurator : CALVILIO.POS.Licensing.ILicenseSystemConfigurator
    {
        private readonly CALVILIO.POS.Licensing.ILocalLicenseStore licenseStore;
        private readonly CALVILIO.POS.Licensing.ILicenseFactory licenseFactory;
        private readonly IMachineIdGenerator machineIdGenerator;

        public LicenseSystemConfigurator(CALVILIO.POS.Licensing.ILocalLicenseStore licenseStore, CALVILIO.POS.Licensing.ILicenseFactory licenseFactory, IMachineIdGenerator machineIdGenerator)
        {
            this.licenseStore = licenseStore;
            this.licenseFactory = licenseFactory;
            this.machineIdGenerator = machineIdGenerator;
        }

        public void Configure(LicenseContainer container)
        {
            var machineIds = machineIdGenerator.GetAllValidMachineIDs();

            foreach (var content in licenseStore.GetAll())
            {
                foreach (var license in licenseFactory.CreateFrom(content.Value, machineIds, container.InstallationDate, SystemTime.Today()))
                {
                    container.Add(license);
                }
            }
        }
    }
}
