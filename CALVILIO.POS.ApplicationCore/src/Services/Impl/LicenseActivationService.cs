/*
 * Activates and upgrades licences through a remote activation web service and adds the licence XML
 * it returns to the local licence store. Each call identifies this installation by a freshly
 * generated machine id and by the product name and version from the system environment. A refusal
 * from the service is rethrown as InvalidOperationException with the service's message, before
 * anything is stored. The web service proxy is built on first use from the endpoint in the server
 * settings and reused afterwards.
 */
using System;
using System.Linq;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Licensing;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using ILocalLicenseStore = CALVILIO.POS.Infrastructure.Licensing.ILocalLicenseStore;
using LicenseContent = CALVILIO.POS.Infrastructure.Licensing.LicenseContent;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    /// <summary>
    /// Provides operations for authenticate and store licenses on the local machine
    /// </summary>
    public class LicenseActivationService : ILicenseActivationService, CALVILIO.POS.Licensing.ILicenseActivationService
    {
        readonly ISystemEnvironment systemEnvironment;
        readonly IMachineIdGenerator machineIdGenerator;
        readonly IObjectPersister<ServerSettings> settingsStore;
        /// <summary>
        /// Not readonly because it is created lazily by GetOrCreateActivationProxy and then cached.
        /// </summary>
        ActivationWebServiceProxy activationProxy;
        readonly ILocalLicenseStore licenseStore;

        public LicenseActivationService(ISystemEnvironment systemEnvironment, IMachineIdGenerator machineIdGenerator, IObjectPersister<ServerSettings> settingsStore, ILocalLicenseStore licenseStore)
        {
            this.licenseStore = licenseStore;
            this.settingsStore = settingsStore;
            this.machineIdGenerator = machineIdGenerator;
            this.systemEnvironment = systemEnvironment;
        }

        /// <summary>
        /// Get an activation proxy with the configure endpoints
        /// </summary>
        /// <returns></returns>
        ActivationWebServiceProxy GetOrCreateActivationProxy()
        {
            if (activationProxy == null)
            {
                // The endpoint is read only when the proxy is first created, so a later change to
                // the settings does not reach this instance.
                string activationEndpoint = settingsStore.Load().AgoraActivationUrl;
                activationProxy = new ActivationWebServiceProxy(activationEndpoint);
            }

            return activationProxy;
        }

        /// <summary>
        /// Activates a serial against the remote service for this machine and stores the returned
        /// licence locally. The other licences held (demos aside) go along with it, and no owner.
        /// </summary>
        public void ActivateLicense(string serial)
        {
            string[] currentSerials = licenseStore.GetAll().Where(x => !x.IsDemo).Select(x => x.Serial).ToArray();
            ActivateLicense(serial, currentSerials, new LicenseOwner());
        }

        public void ActivateLicense(string serial, string[] currentSerials, LicenseOwner owner)
        {
            // The machine id is regenerated on every call rather than cached.
            string machineId = machineIdGenerator.Generate(); 
            string applicationVersion = systemEnvironment.ApplicationVersion;
            ActivationWebServiceProxy proxy = GetOrCreateActivationProxy();

            // CustomerName is always sent empty; the owner details travel in Owner instead.
            var result = proxy.ActivateLicense(new ActivationParameters { Serial = serial, MachineId = machineId, CustomerName = "", Application = systemEnvironment.ProductName, Version = applicationVersion, Owner = owner, CurrentSerials = currentSerials });
            if (!result.IsActivated)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            string xml = result.LicenseDetails;
            // Only the single licence returned for this serial is stored; the current serials sent
            // along are not re-stored here.
            licenseStore.Add(LicenseContent.CreateFromXml(xml));
        }

        /// <summary>
        /// Upgrades the serials to toVersion; a refusal throws with the service's message and
        /// stores nothing.
        /// </summary>
        public void UpgradeLicenses(string[] serials, LicenseOwner owner, string toVersion)
        {
            // The version being upgraded from is always the running application's version.
            var result = GetOrCreateActivationProxy().UpgradeLicenses(new UpgradeParameters { Serials = serials, MachineId = machineIdGenerator.Generate(), Application = systemEnvironment.ProductName, FromVersion = systemEnvironment.ApplicationVersion, ToVersion = toVersion, Owner = owner });
            if (!result.IsUpgraded)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            // Each returned licence is parsed and added in turn, so if one XML fails to parse, the
            // licences before it remain stored.
            foreach (string xml in result.LicensesDetails)
            {
                licenseStore.Add(LicenseContent.CreateFromXml(xml));
            }
        }

        public bool IsLicenseAlreadyActivated(string serial)
        {
            // This is an exact, case-sensitive match against every stored licence, demos included.
            return licenseStore.GetAll().Any(s => s.Serial == serial);
        }
    }
}
