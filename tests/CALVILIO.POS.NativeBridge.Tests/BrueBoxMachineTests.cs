/*
 * Runs CashInfinityAPI against a BrueBoxMachine on a loopback port and checks what the API reads
 * and asks for. The test reads the denominations, asks for a payout, and disconnects. At the end
 * it compares the exact order of requests that the machine received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BrueBoxService;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class BrueBoxMachineTests
    {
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
            // Counts are in cents: 10×50 + 4×200 + 3×500 + 1×2000 = 4800 cents, which is 48.00.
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

                // Values in cents come back as currency units, so 50 becomes 0.50 and 2000 becomes
                // 20.
                Assert.Equal(new[] { 0.50m, 2m, 5m, 20m }, denominations.Select(x => x.Value));
                Assert.Equal(48.00m, denominations.Sum(x => x.TotalAmount));

                // Paying out two 5 pieces takes the machine's 500 count from 3 to 1.
                api.Cashout(new[] { new Denomination(5m, 2) });

                Assert.Equal(1, machine.PiecesOf(500));
            }
            finally
            {
                api.Disconnect();
            }
            // The full request order: Connect sends the first two, the denomination query sends
            // Status and Inventory, the payout sends Status and Cashout, and Disconnect sends the
            // last. It is checked after disconnecting so that the final request is included.
            Assert.Equal(new[] { "AdjustTime", "RegisterEvent", "Status", "Inventory", "Status", "Cashout", "UnRegisterEvent" }, machine.Received);
        }
    }
}
