/*
 * Checks that the reservations API turns an HTTP error status into a DomainException. The test
 * finds a free local port and serves one 500 response on it with HttpListener. It points the API
 * at that port through a settings file kept in a temporary folder of its own, which Dispose
 * deletes with its contents.
 */
using System.Net;
using System.Net.Sockets;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.OnlineReservations.Impl;
using log4net;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class CoverManagerAPITests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, and the GUID gives each instance its own
        /// folder and settings file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "covermanager-tests-" + Guid.NewGuid().ToString("N"));

        public CoverManagerAPITests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void A_non_success_status_surfaces_as_a_DomainException()
        {
            // Binding to port 0 lets the OS choose a free port, and the listener is stopped at
            // once so HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                // Answers exactly one request in the background with status 500 and an empty body.
                var answer = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                });

                var store = new ServerSettingsStore(Path.Combine(folder, "server.settings.xml"));
                var settings = store.Load();
                settings.CoverManagerBaseUrl = $"http://127.0.0.1:{port}/api";
                // The API is given the store itself rather than the settings, so the URL is saved
                // to the file before the API is built.
                store.Save(settings);
                var api = new CoverManagerAPI(store, LogManager.GetLogger(typeof(CoverManagerAPITests)));

                Assert.Throws<DomainException>(() => api.Cancel("1"));
                // Waits for the background answer, for at most five seconds, before the listener
                // is disposed.
                answer.Wait(5000);
            }
        }
    }
}
