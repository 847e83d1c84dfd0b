using System.Linq;
using CALVILIO.Common.Extensions;
using Castle.MicroKernel.Registration;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    /// <summary>
    /// Service selectors for convention registrations.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// A class is registered under those of its interfaces that are declared in the namespace
        /// of T.
        /// </summary>
        public static ServiceDescriptor.ServiceSelector IsInNamespaceOf<T>()
        {
            return (type, baseTypes) => type.GetInterfaces().Where(x => x.IsInNamespaceOf<T>()).ToArray();
        }
    }
}
