/*
 * Holds three settable log level strings: root, integration services and interceptor.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class LogSettings
    {
        public string RootLevel { get; set; }

        public string IntegrationServicesLevel { get; set; }

        public string InterceptorLevel { get; set; }
    }
}
