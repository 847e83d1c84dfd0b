using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Licensing;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A workplace's sync with the hub over the bus. The hub is the server of the test process; sync
    /// needs a Hub licence there, and the licence check stays in force, so the test adds one to the
    /// hub's licence container itself. A workplace's server is started as the README starts one.
    /// </summary>
    public class HubTests : ServerOverHttp
    {
        public HubTests() : base(s => s.InstallationType = InstallationType.Hub)
        {
            var licences = IoC.Container.Resolve<LicenseContainer>();
            licences.Add(License.Bundle("Hub", "HUB-TEST-1", "MACHINE-1", licences.Owner,
                new[] { new LicenseModule("Hub", 1), new LicenseModule("HubClient", 1) }, LicensingMode.Perpetual, null));
        }

        [Fact]
        public void A_workplace_of_the_same_build_downloads_the_data_generated_for_it_as_it_was_stored()
        {
            Send<GenerateWorkplaceDataResponse>(new GenerateWorkplaceDataRequest { WorkplaceIds = new[] { 1 } });
            var pending = Query("select PendingDataVersion, ConnectionToken from HubComms h join Workplace w on w.Id = h.WorkplaceId where w.Id = 1").Single().Split('|');
            var build = typeof(ApplicationController).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal(build, pending[0]);

            var data = Send<DownloadWorkplaceDataResponse>(new DownloadWorkplaceDataRequest { ConnectionToken = pending[1], ClientVersion = build }).Data;
            Assert.Equal(build, data.Version);
            Assert.Equal(Query("select PendingDataXmlContent from HubComms where WorkplaceId = 1").Single(), data.XmlContent);
        }

        /// <summary>
        /// The workplace's database is made by ServerCfg from the data generated for it; the hub then changes
        /// the apples' price and generates the data again. The workplace's server takes the new price, sells
        /// two apples, and its ticket, invoice, payment and audit events reach the hub.
        /// </summary>
        [Fact]
        public void A_workplace_made_from_the_hubs_data_takes_its_price_change_and_uploads_its_sale_and_audit_events()
        {
            // A row of a link table (all its columns are its key), which the workplace's first download finds already there.
            Query("insert into FamilyPosGroups (FamilyId, PosGroupId) select f.Id, g.Id from Family f, PosGroup g");
            Send<GenerateWorkplaceDataResponse>(new GenerateWorkplaceDataRequest { WorkplaceIds = new[] { 1 } });
            var xml = Query("select PendingDataXmlContent from HubComms where WorkplaceId = 1").Single();
            var workplace = NewDatabase("p025c_", out var workplaceCfg);
            // A process takes at most 128 KB in one argument: the data set is given to ServerCfg in this process, as its centralization screen gives it.
            var serverCfg = PartProgram("CALVILIO.POS.ServerCfgApplication", "ServerCfg.exe");
            var domain = AppDomain.CreateDomain("ServerCfg", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(serverCfg), ConfigurationFile = serverCfg + ".config" });
            var folder = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = domain.BaseDirectory;
                domain.ExecuteAssembly(serverCfg, new[] { "--hibernate-file", workplaceCfg, "--workplace", "--xml", xml });
            }
            finally
            {
                Environment.CurrentDirectory = folder;
                AppDomain.Unload(domain);
            }
            var familyIds = Query("select Id from Family where Name = 'Fruta'").Select(int.Parse).ToArray();
            var prices = Send<GetProductPricesResponse>(new GetProductPricesRequest { FamilyIds = familyIds, CategoryIds = new[] { 0 } }).ProductPrices;
            prices.Single().Prices.Single().MainPrice = 3.15m;
            Send<SetProductPricesResponse>(new SetProductPricesRequest { ProductPrices = prices });
            Send<GenerateWorkplaceDataResponse>(new GenerateWorkplaceDataRequest { WorkplaceIds = new[] { 1 } });

            var hubBus = busUrl;
            var settings = new ServerSettingsStore().Load();
            settings.InstallationType = InstallationType.HubClient;
            settings.HubUrl = "http://127.0.0.1:" + serverSettings.HttpPort;
            settings.HubConnectionToken = Query("select ConnectionToken from Workplace where Id = 1").Single();
            settings.HubConnectIntervalInSeconds = 1;
            settings.HttpPort += 10;
            settings.HttpKitchenDisplayPort += 10;
            settings.HttpAdminPort += 10;
            var settingsFile = workplaceCfg.Replace(".cfg.xml", ".settings.xml");
            new ServerSettingsStore(settingsFile).Save(settings);
            var server = PartProgram("CALVILIO.POS.Server", "AgoraServer.exe");
            var output = new System.Collections.Concurrent.ConcurrentQueue<string>();
            var start = new ProcessStartInfo("mono", $"AgoraServer.exe --debug --hibernate-file \"{workplaceCfg}\" --server-settings-file \"{settingsFile}\"")
            {
                UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(server),
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                process.OutputDataReceived += (_, e) => output.Enqueue(e.Data);
                process.ErrorDataReceived += (_, e) => output.Enqueue(e.Data);
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                void WaitFor(Func<bool> done, string what)
                {
                    for (var end = DateTime.Now.AddMinutes(3); !Try(done); Thread.Sleep(1000))
                        Assert.True(DateTime.Now < end && !process.HasExited, what + ":\n" + string.Join("\n", output.Reverse().Take(60).Reverse()));
                }
                try
                {
                    busUrl = "http://127.0.0.1:" + settings.HttpPort + "/bus/";
                    WaitFor(() => Send<GetProductPricesResponse>(new GetProductPricesRequest { FamilyIds = familyIds, CategoryIds = new[] { 0 } })
                        .ProductPrices.Single().Prices.Single().MainPrice == 3.15m, "The workplace did not take the hub's price");
                    SellTwoApplesAndClose();

                    // The workplace queues its new audit events for the hub once a minute.
                    const string sale = "select t.GlobalId, i.Serie, i.Number, i.Gross, p.PaidAmount - p.ChangeAmount from Ticket t join InvoiceItem ii on ii.TicketId = t.Id join Invoice i on i.Id = ii.InvoiceId join DocumentPayment p on p.InvoiceId = i.Id";
                    const string ticketEvents = "select Action from AuditEvent where TicketGlobalId is not null order by Id";
                    WaitFor(() => Query("select count(*) from UploadMessage", workplace).Single() == "0" && Query(ticketEvents).Length > 0
                        && Query(ticketEvents).SequenceEqual(Query(ticketEvents, workplace)), "The workplace's sale and audit events did not reach the hub");
                    var sold = Query(sale, workplace).Single();
                    Assert.EndsWith("|6.300", sold);
                    Assert.Equal(sold, Query(sale).Single());
                }
                finally
                {
                    busUrl = hubBus;
                    process.StandardInput.WriteLine();
                    if (!process.WaitForExit(60000)) process.Kill();
                    DropDatabase(workplace, workplaceCfg);
                    File.Delete(settingsFile);
                }
            }
        }

        private static bool Try(Func<bool> condition)
        {
            try { return condition(); }
            catch (Exception) { return false; }
        }
    }
}
