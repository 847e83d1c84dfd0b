/*
 * Binds the scale service to DollarOrMS30Scale and the weight reader to WeightReader. Neither
 * service is listed by either handler selector.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.Infrastructure.Scale;
using CALVILIO.POS.Infrastructure.Scale.Impl;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class ScaleInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register<IScale, DollarOrMS30Scale>();
            container.Register<IWeightReader, WeightReader>();
        }
    }
}
