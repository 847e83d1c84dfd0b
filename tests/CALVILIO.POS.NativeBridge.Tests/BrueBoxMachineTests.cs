/*
 * Drives the cash machine client and server over local sockets. The first test runs the API
 * against a machine object that listens on a port, is given a count of pieces per denomination,
 * and records the operations it receives. The second test sends status events to the server from
 * two loopback addresses and checks that it keeps only the configured one. The class is in the
 * "devices" collection, so xUnit does not run it in parallel with the other tests of that
 * collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using BrueBoxService;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class BrueBoxMachineTests
    {
        /// <summary>
        /// Port 0 makes the OS pick a free port, and the listener is stopped so the code under test
        /// can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void The_machine_reports_its_denominations_and_pays_out_over_soap()
        {
            var machinePort = FreePort();
            // Pieces by value in cents: ten of 0.50, four of 2, three of 5 and one of 20, which
            // sum to the 48.00 asserted below.
            using var machine = new BrueBoxMachine(machinePort, new Dictionary<int, int> { [50] = 10, [200] = 4, [500] = 3, [2000] = 1 });
            var api = new CashInfinityAPI(new CashControlSettings(new Dictionary<string, string>
            {
                ["type"] = "cashinfinity",
                ["cashinfinity.ip"] = "127.0.0.1:" + machinePort,
                ["cashinfinity.pos-ip"] = "127.0.0.1",
                ["cashinfinity.pos-port"] = FreePort().ToString(),
                ["cashinfinity.model"] = "ci10",
            }));

            api.Connect();
            try
            {
                var denominations = api.GetDenominationStatus();

                Assert.Equal(new[] { 0.50m, 2m, 5m, 20m }, denominations.Select(x => x.Value));
                Assert.Equal(48.00m, denominations.Sum(x => x.TotalAmount));

                // Paying out two pieces of 5 leaves one of the three 500-cent pieces.
                api.Cashout(new[] { new Denomination(5m, 2) });

                Assert.Equal(1, machine.PiecesOf(500));
            }
            finally
            {
                api.Disconnect();
            }
            // Received lists the operations in arrival order. This checks which calls Connect, the
            // two reads, Cashout and Disconnect make, and their order: Status comes before both
            // Inventory and Cashout.
            Assert.Equal(new[] { "AdjustTime", "RegisterEvent", "Status", "Inventory", "Status", "Cashout", "UnRegisterEvent" }, machine.Received);
        }

        [Fact]
        public void Only_the_machine_set_in_the_settings_reports_deposits()
        {
            var posPort = FreePort();
            var server = new CashInfinityServer(new CashControlSettings(new Dictionary<string, string>
            {
                ["type"] = "cashinfinity",
                ["cashinfinity.ip"] = "127.0.0.2:" + FreePort(),
                ["cashinfinity.pos-port"] = posPort.ToString(),
            }));
            var deposits = new BlockingCollection<decimal>();
            server.OnAmountDeposited += deposits.Add;
            server.Start();
            try
            {
                foreach (var (host, cents) in new[] { ("127.0.0.1", 500), ("127.0.0.2", 1000) })
                {
                    // Binding the client to the given local address makes the server see that
                    // address as the sender, while both clients connect to the same port.
                    using var client = new TcpClient(new IPEndPoint(IPAddress.Parse(host), 0));
                    client.Connect(IPAddress.Loopback, posPort);
                    // Each event is a StatusChangeEvent XML with status 3 and an amount in cents,
                    // followed by a NUL byte.
                    var status = Encoding.ASCII.GetBytes(new XElement("StatusChangeEvent", new XElement("Status", "3"), new XElement("Amount", cents)) + "\0");
                    client.GetStream().Write(status, 0, status.Length);
                }

                Assert.True(deposits.TryTake(out var deposit, TimeSpan.FromSeconds(10)));
                Assert.Equal(10.00m, deposit);
                Assert.False(deposits.TryTake(out _, TimeSpan.FromSeconds(1)));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
