/*
 * Hosts the bridge's HTTP server inside the test process, with a container built by
 * NativeBridgeContainerConfigurator and a CashGuard machine attached in memory. The constructor
 * attaches the machine, builds the container, and has EnvironmentChecker initialize the devices
 * from a Configuration. Only then does it start BridgeServer on a free port. Dispose undoes these
 * steps in reverse order. The single test posts to three device endpoints and checks each answer.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using Castle.Windsor;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class BridgeServerTests : IDisposable
    {
        /// <summary>
        /// The same name goes to CashGuardAPI.Attach and to the cashguard.com-port setting, so the
        /// service finds the attached machine there.
        /// </summary>
        private const string PORT = "COM8";
        private readonly int httpPort = FreePort();
        private readonly IWindsorContainer container;
        private readonly BridgeServer server;

        public BridgeServerTests()
        {
            InlineUIThreadChecker.Install();
            // The attached machine starts with 2000 cents, which is the 20.0 amount the test
            // expects back.
            CashGuardAPI.Attach(PORT, 2000);

            container = new NativeBridgeContainerConfigurator().SetupContainer();
            var configuration = new Configuration
            {
                UseCashControl = true,
                XmlCashControlSettings =
                    "<settings><cash-control>" +
                    "<add name=\"type\" value=\"cashguard\" />" +
                    "<add name=\"cashguard.com-port\" value=\"" + PORT + "\" />" +
                    "<add name=\"cashguard.cash-register-id\" value=\"1\" />" +
                    "<add name=\"cashguard.cashier-id\" value=\"2\" />" +
                    "</cash-control></settings>",
                UseFingerprintReader = true,
                Fingerprints = new CALVILIO.POS.Bus.Security.DTOs.UserFingerprintDTO[0],
                NativeBridgePort = httpPort,
                LanguageCode = "es",
            };
            // Initialize must succeed before the server starts, because the handlers resolved from
            // the container use the devices it set up.
            Assert.True(new EnvironmentChecker(container).Initialize(configuration));

            server = new BridgeServer(container.Resolve<IHttpHandlerFactory>(), container.Resolve<IHttpServerPermissionConfigurator>());
            server.Start(httpPort);
        }

        /// <summary>
        /// The server stops before the container is disposed, so no request reaches disposed
        /// services. The machine is detached last.
        /// </summary>
        public void Dispose()
        {
            server.Stop();
            container.Dispose();
            CashGuardAPI.Detach(PORT);
        }

        /// <summary>
        /// Returns the status together with the body, so that assertions can show what the bridge
        /// answered.
        /// </summary>
        private (HttpStatusCode, string) Post(string path, string body)
        {
            using (var client = new HttpClient())
            {
                var response = client.PostAsync($"http://127.0.0.1:{httpPort}{path}", new StringContent(body, Encoding.UTF8, "application/json")).Result;
                return (response.StatusCode, response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void The_bridge_answers_for_the_cash_machine_the_fingerprint_reader_and_the_customer_display()
        {
            var (cashStatus, cash) = Post("/cash-control/current-amount", "{}");
            Assert.True(cashStatus == HttpStatusCode.OK, cash);
            Assert.Equal(20.0m, JObject.Parse(cash).Value<decimal>("amount"));
            // Besides the amount, the answer must carry a true success flag.
            Assert.True(JObject.Parse(cash).Value<bool>("success"));

            // This machine has no reader drivers, so the reader reports that it cannot be started.
            var (readerStatus, reader) = Post("/fingerprint/status", "{}");
            Assert.True(readerStatus == HttpStatusCode.OK, reader);
            Assert.False(string.IsNullOrEmpty(JObject.Parse(reader)["status"].Value<string>("message")));

            // The display was not configured to be used, so writing to it is refused.
            var (displayStatus, _) = Post("/customer-display/display", "{\"line1\":\"TOTAL\",\"line2\":\"12,50\"}");
            Assert.Equal(HttpStatusCode.InternalServerError, displayStatus);
        }

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
