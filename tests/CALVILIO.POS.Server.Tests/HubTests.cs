using System.Linq;
using System.Reflection;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The hub's side of a workplace's sync over the bus: the hub generates the workplace's data,
    /// and the workplace, on a till of the same build, downloads it. Sync needs a Hub licence; the
    /// licence check stays in force, so the test adds one to the server's licence container itself.
    /// </summary>
    public class HubTests : ServerOverHttp
    {
        [Fact]
        public void A_workplace_of_the_same_build_downloads_the_data_generated_for_it_as_it_was_stored()
        {
            var licences = IoC.Container.Resolve<LicenseContainer>();
            licences.Add(License.Bundle("Hub", "HUB-TEST-1", "MACHINE-1", licences.Owner,
                new[] { new LicenseModule("Hub", 1), new LicenseModule("HubClient", 1) }, LicensingMode.Perpetual, null));

            Send<GenerateWorkplaceDataResponse>(new GenerateWorkplaceDataRequest { WorkplaceIds = new[] { 1 } });
            var pending = Query("select PendingDataVersion, ConnectionToken from HubComms h join Workplace w on w.Id = h.WorkplaceId where w.Id = 1").Single().Split('|');
            var build = typeof(ApplicationController).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal(build, pending[0]);

            var data = Send<DownloadWorkplaceDataResponse>(new DownloadWorkplaceDataRequest { ConnectionToken = pending[1], ClientVersion = build }).Data;
            Assert.Equal(build, data.Version);
            Assert.Equal(Query("select PendingDataXmlContent from HubComms where WorkplaceId = 1").Single(), data.XmlContent);
        }
    }
}
