// Stands in for System.Runtime.Loader.AssemblyLoadContext, which .NET Framework 4.8 and Mono lack.
// The callers (the server, the reports part, the device bridge, the fingerprint program) only load
// a plug-in assembly by its file path through the default context; here that is Assembly.LoadFrom,
// which loads into the one context the runtime has.

using System.Reflection;

namespace System.Runtime.Loader
{
    public class AssemblyLoadContext
    {
        private static readonly AssemblyLoadContext defaultContext = new AssemblyLoadContext();

        protected AssemblyLoadContext()
        {
        }

        /// <summary>
        /// The context the program's own assemblies are loaded into.
        /// </summary>
        public static AssemblyLoadContext Default
        {
            get { return defaultContext; }
        }

        /// <summary>
        /// Loads the assembly at the given path, or returns it when already loaded from there.
        /// </summary>
        public Assembly LoadFromAssemblyPath(string assemblyPath)
        {
            return Assembly.LoadFrom(assemblyPath);
        }
    }
}
