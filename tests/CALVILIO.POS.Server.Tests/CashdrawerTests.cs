/*
 * Points the till named Caja at a raw print queue made for this test, whose device is a loopback
 * socket, and checks that a cash movement makes the server send the drawer bytes to that socket.
 * The constructor starts the listener, creates the queue on the listener's port and stores the
 * queue on the till; Dispose removes the queue and stops the listener before the base teardown.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A till whose cash drawer hangs on a printer of its own, a raw CUPS queue whose device is a
    /// socket this test listens on, so the drawer kick arrives there as the printer would get it.
    /// </summary>
    public class CashdrawerTests : ServerOverHttp
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint when the
        /// queue is created.
        /// </summary>
        private readonly TcpListener device = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// A random suffix keeps this queue apart from others on the same CUPS server.
        /// </summary>
        private readonly string queue = "drawer-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public CashdrawerTests()
        {
            // The listener must be started before the queue is made, since only then does it have
            // the port that goes into the device URI.
            device.Start();
            KitchenPrintingTests.Lpadmin($"-p {queue} -E -v socket://127.0.0.1:{((IPEndPoint)device.LocalEndpoint).Port}");
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // Single() throws unless exactly one till is named Caja.
                UnitOfWork.CurrentSession.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().CashdrawerPrinter = queue;
                tx.Commit();
            }
        }

        public override void Dispose()
        {
            KitchenPrintingTests.Lpadmin("-x " + queue);
            device.Stop();
            base.Dispose();
        }

        [Fact]
        public void A_cash_movement_opens_the_drawer_through_the_drawer_printer()
        {
            Send<OpenBusinessDayResponse>(new OpenBusinessDayRequest { BusinessDay = DateTime.Today, InitialAmount = 0 });
            Send<RegisterCashTransactionResponse>(new RegisterCashTransactionRequest { Description = "Cambio", Amount = 5m });

            // Accepting starts only after the movement was sent; a connection made earlier waits
            // in the listener's backlog until it is accepted.
            var connection = device.AcceptTcpClientAsync();
            // Waits up to 60 seconds, so a drawer kick never sent fails here with that message.
            Assert.True(connection.Wait(60000), "the drawer printer received nothing");
            using (var client = connection.Result)
            using (var stream = client.GetStream())
            using (var received = new MemoryStream())
            {
                // CopyTo reads until the sender closes the connection, so the whole job is
                // compared and not only its first packet.
                stream.CopyTo(received);
                // The match is exact: any extra byte before or after fails it.
                Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA }, received.ToArray());
            }
        }
    }
}
