using System;
using System.IO;
using Castle.MicroKernel;
using Castle.Windsor;
using Castle.Windsor.Installer;

namespace CALVILIO.Stack.Castle
{
    public static class ContainerExtensions
    {
        /// <summary>
        /// Installs the components of a Windsor XML configuration file when the file exists; a
        /// relative path is taken from the application's base directory.
        /// </summary>
        public static void InstallOptionalConfigurationFrom(this IWindsorContainer container, string fileName)
        {
            string path = Path.IsPathRooted(fileName)
                ? fileName
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

            if (File.Exists(path))
            {
                container.Install(Configuration.FromXmlFile(path));
            }
        }

        /// <summary>
        /// The kernel's dependency-resolution optimisation scope for a kernel typed as IKernel.
        /// </summary>
        public static IDisposable OptimizeDependencyResolution(this IKernel kernel)
        {
            return ((DefaultKernel)kernel).OptimizeDependencyResolution();
        }
    }
}
