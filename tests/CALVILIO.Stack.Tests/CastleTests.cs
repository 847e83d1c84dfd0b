/*
 * Tests two Castle Windsor helpers. One is a sub-resolver that fills ILog constructor parameters
 * with a logger named after the component being built. The other is an extension that installs XML
 * configuration from a file only when that file exists. Greeter and its interface are the
 * component in both tests.
 */
using System;
using System.IO;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.Stack.Castle;
using log4net;
using Xunit;

namespace CALVILIO.Stack.Tests
{
    public interface IGreeter
    {
    }

    public class Greeter : IGreeter
    {
        public Greeter(ILog log)
        {
            Log = log;
        }

        public ILog Log { get; }
    }

    public class CastleTests
    {
        [Fact]
        public void Log_dependencies_get_the_logger_of_the_component()
        {
            using (var container = new WindsorContainer())
            {
                // Without this sub-resolver the container has nothing that can supply the ILog
                // that Greeter's constructor needs.
                container.Kernel.Resolver.AddSubResolver(new LogResolver());
                container.Register(Component.For<IGreeter>().ImplementedBy<Greeter>());

                var greeter = (Greeter)container.Resolve<IGreeter>();

                // The logger is named after the implementation type, Greeter, not after the
                // interface it was resolved through.
                Assert.Equal(typeof(Greeter).FullName, greeter.Log.Logger.Name);
            }
        }

        [Fact]
        public void Optional_configuration_is_installed_only_when_its_file_exists()
        {
            // A GUID name in the temp folder ensures the file does not exist yet.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".castle.xml");
            using (var container = new WindsorContainer())
            {
                // A missing file is skipped without error and registers nothing.
                container.InstallOptionalConfigurationFrom(file);
                Assert.False(container.Kernel.HasComponent(typeof(IGreeter)));
            }

            // Service and type are written as assembly-qualified names so Windsor can load them
            // from the test assembly.
            File.WriteAllText(file, "<configuration><components><component id=\"greeter\" service=\"" + typeof(IGreeter).AssemblyQualifiedName
                + "\" type=\"" + typeof(Greeter).AssemblyQualifiedName + "\" /></components></configuration>");
            try
            {
                using (var container = new WindsorContainer())
                {
                    container.InstallOptionalConfigurationFrom(file);
                    Assert.True(container.Kernel.HasComponent(typeof(IGreeter)));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
