/*
 * Loads the distributor data importer assembly at install time and registers it with Windsor in
 * three passes: importer types with the container's default lifestyle, table loaders as transient,
 * then every class under its first interface.
 */
using System.Linq;
using System.Reflection;
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.MicroKernel.SubSystems.Configuration;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers {
    public class DimpInstaller : IWindsorInstaller {
        public void Install(IWindsorContainer container, IConfigurationStore store) {

            var assembly = Assembly.Load("CALVILIO.POS.DistributorDataImporter");
            // The true argument makes GetType throw if either interface name is missing, so
            // installation stops there.
            var importerType = assembly.GetType("CALVILIO.POS.DistributorDataImporter.Import.IImporter", true);
            var tableLoaderType = assembly.GetType("CALVILIO.POS.DistributorDataImporter.LoadTable.ITableLoader", true);

            assembly.GetTypes().Where(importerType.IsAssignableFrom).ToList().ForEach(type => container.Register(Component.For(type)));
            // With a transient lifestyle, each resolve creates a new table loader.
            assembly.GetTypes().Where(tableLoaderType.IsAssignableFrom).ToList().ForEach(type => container.Register(Component.For(type).LifeStyle.Transient));
            
            container.Register(
                Classes.FromAssembly(assembly).Pick().WithService.Select(Service.FirstInterface));
        }
    }
}
