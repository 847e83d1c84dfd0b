/*
 * Registers every class whose name ends in View or Presenter from the assembly that holds
 * Presenter, and exposes each one under its own application-level interfaces.
 */
using System;
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers {
    public class CoreUIInstaller : IWindsorInstaller {
        public void Install(IWindsorContainer container, IConfigurationStore store) {
            // Interfaces in Presenter's own namespace are excluded, so shared presenter interfaces
            // do not become services that many presenters would register for.
            container.Register(
                Classes.FromAssemblyContaining<Presenter>()
                    .Where(t => t.Name.EndsWith("View") || t.Name.EndsWith("Presenter"))
                    .WithService.Select((type, _) => type.GetInterfaces().Where(x => x.IsUnderNamespace("CALVILIO.POS.ApplicationCore") && x.Namespace != typeof(Presenter).Namespace)));
        }

    }
}
