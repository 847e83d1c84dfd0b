/*
 * Picks the XML or the JSON integration service, resolved from the Castle container, for a
 * serialization format.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using System;
    using Castle.MicroKernel;
    using CALVILIO.POS.Common;

    public class IntegrationServiceFactory : IIntegrationServiceFactory
    {
        private readonly IKernel kernel;

        public IntegrationServiceFactory(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public IIntegrationService Create(SerializationFormat format)
        {
            switch (format)
            {
                case SerializationFormat.Xml:
                    return kernel.Resolve<IXmlIntegrationService>();

                case SerializationFormat.Json:
                    return kernel.Resolve<IJsonIntegrationService>();
            }

            // Any value other than Xml or Json reaches this line.
            throw new ArgumentOutOfRangeException("format");
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
