using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// IntegrationServices' requests as the program sends them: to the administration host's bus,
    /// without logging in, on a server with the integration services module on (and, added by the
    /// test in memory, a licence for it: the licence check stays).
    /// </summary>
    public class IntegrationServicesTests : ServerOverHttp
    {
        public IntegrationServicesTests() : base(settings => settings.EnableIntegrationServicesModule = true) { }

        [Fact]
        public void Validating_a_file_without_logging_in_reports_its_errors()
        {
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("TEST-IS", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
            var response = SendToAdmin<ValidateDataResponse>(new ValidateDataRequest { Data = "<Import><Families></Import>" });

            Assert.False(response.Success);
            Assert.Contains("Families", response.ErrorMessage);
        }
    }
}
