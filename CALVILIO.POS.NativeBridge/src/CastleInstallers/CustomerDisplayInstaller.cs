/*
 * Registers SerialCustomerDisplay for the ISerialCustomerDisplay service. Neither handler selector
 * lists that service, so no name-based selection applies when it is resolved.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services;
using CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services.Impl;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class CustomerDisplayInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register<ISerialCustomerDisplay, SerialCustomerDisplay>();
        }
    }
}
