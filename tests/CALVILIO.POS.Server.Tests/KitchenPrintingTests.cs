using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A till's line sent to a kitchen printer, then cancelled or requested, over HTTP to the
    /// server's bus: the kitchen printer is a raw CUPS queue whose device is a socket this test
    /// listens on, so each print job arrives there as the ESC/POS bytes the printer would get.
    /// </summary>
    public class KitchenPrintingTests : ServerOverHttp
    {
        private readonly TcpListener device = new TcpListener(IPAddress.Loopback, 0);
        private readonly string queue = "kitchen-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The apples are prepared in the kitchen as first courses, and the till has a kitchen
        /// printer for that kitchen on the queue, which prints cancellation reasons.
        /// </summary>
        public KitchenPrintingTests()
        {
            device.Start();
            Lpadmin($"-p {queue} -E -v socket://127.0.0.1:{((IPEndPoint)device.LocalEndpoint).Port}");
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var kitchen = new PreparationType("Cocina");
                var firstCourses = new PreparationOrder("Primeros", 1);
                session.Save(kitchen);
                session.Save(firstCourses);
                session.Get<SaleFormat>(saleFormatId).Product.PreparationOptions = new PreparationOptions(kitchen, firstCourses);

                var printer = new KitchenPrinter("Cocina", queue, new[] { kitchen }) { PrintCancellationReason = true };
                session.Save(printer);
                session.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().SetKitchenPrinters(printer);
                tx.Commit();
            }
        }

        public override void Dispose()
        {
            Lpadmin("-x " + queue);
            device.Stop();
            base.Dispose();
        }

        [Fact]
        public void A_line_cancelled_after_it_was_sent_to_the_kitchen_prints_a_cancellation_there()
        {
            var (ticketId, lineId) = TwoApplesSentToTheKitchen();
            Assert.Contains("2 Manzana", NextPrintJob());

            Send<CancelTicketLineResponse>(new CancelTicketLineRequest { TicketId = ticketId, TicketLineId = lineId, Reason = "Sin existencias" });

            var cancellation = NextPrintJob();
            Assert.Contains("CANCELLATION\nCocina\nTienda Mostrador\n", cancellation);
            Assert.Contains("Primeros\n2 Manzana\n  *** Sin existencias ***", cancellation);
        }

        [Fact]
        public void Requesting_a_line_sent_to_the_kitchen_prints_the_request_with_that_line()
        {
            var (ticketId, lineId) = TwoApplesSentToTheKitchen();
            Assert.Contains("2 Manzana", NextPrintJob());

            Send<RequestOrderedItemsResponse>(new RequestOrderedLineRequest { TicketId = ticketId, LineId = lineId });

            var message = NextPrintJob();
            Assert.Contains("Cocina\nTienda Mostrador\n", message);
            Assert.Contains("Primeros", message);
            // A request for selected lines prints those lines under its text.
            Assert.Contains("\n2 Manzana\n", message);
        }

        /// <summary>
        /// A ticket with two apples, as the till reads them from the catalogue, sent to the kitchen.
        /// </summary>
        private (int ticketId, int lineId) TwoApplesSentToTheKitchen()
        {
            var ticket = OpenDayAndTicket();
            ticket = AddApples(ticket.Id, 2);
            Send<PrepareTicketResponse>(new PrepareTicketRequest { TicketIds = new[] { ticket.Id } });
            return (ticket.Id, ticket.Lines.Single().Id);
        }

        /// <summary>The bytes of the next job the queue sends to its device, read as text.</summary>
        private string NextPrintJob()
        {
            var connection = device.AcceptTcpClientAsync();
            Assert.True(connection.Wait(60000), "the kitchen printer received nothing");
            using (var client = connection.Result)
            using (var stream = client.GetStream())
            using (var received = new MemoryStream())
            {
                stream.CopyTo(received);
                return Encoding.GetEncoding(28591).GetString(received.ToArray()).Replace("\r", "");
            }
        }

        internal static void Lpadmin(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("lpadmin", arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
