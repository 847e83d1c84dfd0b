using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using System.Collections.Generic;
using System.Linq;
using ILicenseActivationService = CALVILIO.POS.Licensing.ILicenseActivationService;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class LicensingFacade : ILicensingFacade
    {
        private readonly ILocalServerProxy localServerProxy;
        private readonly IMessageFactory factory;
        private readonly ILicenseActivationService activationService;
        private readonly ILocalLicenseStore licenseStore;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ILicenseSystemConfigurator licenseSystemConfigurator;

        public LicensingFacade(
            IMessageFactory factory,
            ILicenseActivationService activationService,
            ILocalLicenseStore licenseStore,
            IObjectPersister<ServerSettings> settingsStore,
            ILicenseSystemConfigurator licenseSystemConfigurator,
            ILocalServerProxy localServerProxy)
        {
            this.settingsStore = settingsStore;
            this.licenseSystemConfigurator = licenseSystemConfigurator;
            this.localServerProxy = localServerProxy;
            this.licenseStore = licenseStore;
            this.factory = factory;
            this.activationService = activationService;
        }

        public virtual LicenseContainerDTO GetLicenseAndVersionContainer()
        {
            GetLicenseContainerRequest request = this.factory.Create<GetLicenseContainerRequest>();
            var response = this.localServerProxy.Process(request);
            return response.As<GetLicenseContainerResponse>().Container;
        }

        /// <summary>
        /// Only valid non-demo serials from a freshly configured container are sent as already
        /// installed.
        /// </summary>
        public virtual void ActivateLicense(string serial, LicenseOwner owner)
        {
            var licenseContainer = new LicenseContainer();
            this.licenseSystemConfigurator.Configure(licenseContainer);

            string[] installedSerials = licenseContainer.GetValidLicenses().Where(x => !x.IsDemo).Select(x => x.Serial).ToArray();
            this.activationService.ActivateLicense(serial, installedSerials, owner);
        }

        public bool IsLicenseAlreadyActivated(string serial)
        {
            return this.activationService.IsLicenseAlreadyActivated(serial);
        }

        /// <summary>
        /// Demo licences are hidden whenever at least one real licence exists; if all are demo, or
        /// there are none, the full list is returned.
        /// </summary>
        public IEnumerable<LicenseContent> GetLocalLicenses()
        {
            var licenses = this.licenseStore.GetAll();
            if (!licenses.Any(x => !x.IsDemo))
            {
                return licenses;
            }

            return licenses.Where(x => !x.IsDemo).ToArray();
        }

        // Se considera que si existen licencias activadas y todas son de tipo lite
        // se trata de una instalación lite.
        public bool IsProbablyLite()
        {
            var licenses = this.GetLocalLicenses();
            var useDemoAsLite = this.settingsStore.Load().UseDemoAsLite;

            // No licences at all never counts as lite.
            if (licenses.Any())
            {
                if (licenses.All(x => x.IsLite))
                {
                    // Si en el pasado no se ha activado ninguna serie, el sistema creará
                    // una licencia Demo de tipo Lite en su configuración
                    // Si no se arrancado nunca no se puede determinar que sea una instalación de tipo Lite
                    // sin ninguna licencia
                    // De esta forma podemos distinguir este tipo de casos de las instalaciones Lite sin ninguna licencia
                    return true;
                }
                else if (licenses.All(x => x.IsDemo) && useDemoAsLite)
                {
                    // Demo/Lite con licencia 
                    return true;
                }
            }

            return false;
        }

        public bool IsProbablyBundle(out string[] currentBundles)
        {
            // Materialised once so that the two queries below see the same set.
            var licenses = this.GetLocalLicenses().ToArray();

            // The Any() check adds nothing, because Any with a predicate is already false on an
            // empty list.
            var isBundle = licenses.Any() && licenses.Any(x => x.IsBundle);
            currentBundles = licenses.Where(x => x.IsBundle).Select(x => x.Serial).ToArray();

            return isBundle;
        }

        // Se considera que si exite una licencia activada y es de tipo demo, se trata 
        // de una instalación demo.
        public bool IsProbablyDemo()
        {
            // Uses the raw store, demos included, so exactly one licence that is a demo is
            // required.
            var licenses = this.licenseStore.GetAll();
            return licenses.Length == 1 && licenses.First().IsDemo;
        }

        public IEnumerable<string> GetEnabledModules()
        {
            GetEnabledModulesRequest request = this.factory.Create<GetEnabledModulesRequest>();
            var response = this.localServerProxy.Process(request);
            return response.As<GetEnabledModulesResponse>().Modules;
        }
    }
}
