/*
 * Registers LazyFingerprintReader for the ILazyFingerprintReader service. Neither handler selector
 * lists it, so resolves need no name-based selection.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;
using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services.Impl;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class FingerprintInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register<ILazyFingerprintReader, LazyFingerprintReader>();
        }
    }
}
