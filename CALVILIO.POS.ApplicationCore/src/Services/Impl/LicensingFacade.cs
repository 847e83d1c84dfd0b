using System.Collections.Generic;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Licensing;
using CALVILIO.POS.Infrastructure.System;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    /// <summary>
    /// Provides operations for check, update and activate licenses
    /// </summary>
    public class LicensingFacade : ILicensingFacade
    {
        readonly IBus bus;
        readonly IMessageFactory factory;
        readonly ILicenseActivationService activationService;
        readonly ILocalLicenseStore licenseStore;
        readonly IMachineIdGenerator machineIdGenerator;
        readonly IObjectPersister<PosSettings> settingsStore;

        /// <summary>
        /// Thin facade over the bus, the activation service and the local licence store; it adds no
        /// caching.
        /// </summary>
        public LicensingFacade(IBus bus, IMessageFactory factory, ILicenseActivationService activationService, ILocalLicenseStore licenseStore, IMachineIdGenerator machineIdGenerator, IObjectPersister<PosSettings> settingsStore)
        {
            this.bus = bus;
            this.settingsStore = settingsStore;
            this.machineIdGenerator = machineIdGenerator;
            this.licenseStore = licenseStore;
            this.factory = factory;
            this.activationService = activationService;
        }

        /// <summary>
        /// Gets all client licences (both active and expired) for current POS
        /// </summary>
        /// <returns></returns>
        public virtual LicenseContainerDTO GetLicenseContainer()
        {
            GetLicenseContainerRequest request = factory.Create<GetLicenseContainerRequest>();
            GetLicenseContainerResponse response = bus.Process(request).As<GetLicenseContainerResponse>();
            return response.Container;
        }

        /// <summary>
        /// Activate license with a <paramref name="serial"/>
        /// </summary>
        /// <param name="serial">License serial</param>
        public virtual void ActivateLicense(string serial)
        {
            activationService.ActivateLicense(serial);
        }
        
        /// <summary>
        /// Get licences for the application and for the current POS, both those who are running in time and those whose time has passed
        /// </summary>
        /// <returns></returns>
        public GrantedLicenseDTO[] GrantClientLicenses()
        {
            // The request identifies this till by its configured PosId and the generated machine
            // id.
            GrantClientLicensesRequest request = factory.Create<GrantClientLicensesRequest>();
            request.Sender.PosId = settingsStore.Load().PosId;
            request.MachineId = machineIdGenerator.Generate();

            return bus.Process(request).As<GrantClientLicensesResponse>().Licenses;
        }

        /// <summary>
        /// Check if a serial is already activated
        /// </summary>
        /// <param name="serial">Serial to Check</param>
        /// <returns></returns>
        public bool IsLicenseAlreadyActivated(string serial)
        {
            // Looks only at licences in the local store, not on the server.
            return activationService.IsLicenseAlreadyActivated(serial);
        }

        /// <summary>
        /// Get all local licenses
        /// </summary>
        /// <returns></returns>
        public IEnumerable<LicenseContent> GetLocalLicenses()
        {
            return licenseStore.GetAll();
        }

        /// <summary>
        /// Module names as returned by the server.
        /// </summary>
        public IEnumerable<string> GetRegisteredModules()
        {
            GetEnabledModulesRequest request = factory.Create<GetEnabledModulesRequest>();
            return bus.Process(request).As<GetEnabledModulesResponse>().Modules;
        }
    }
}
