/*
 * Sales, customers and logs are driven the way a till or the administration drives them, by
 * posting bus messages over HTTP to a server that each test starts on a new database. Most tests
 * use the inherited helpers to open the day, open a ticket at the "Mostrador" location, and add
 * apples. They then check the outcome either through the response objects or by running raw SQL
 * through Query. The menu tests build a menu directly through NHibernate first, then add its
 * header and item lines with negative quantities. The logging tests configure log4net from the
 * shipped config and reset it in finally, so later tests are not left writing to the files.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.Stack.Persistence;
using ICSharpCode.SharpZipLib.Zip;
using log4net;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A sale as a till makes it, over HTTP to the server's bus (the ordering host): open the day,
    /// open a ticket at a location, read a product from the catalogue, add it, close the ticket
    /// paid in cash.
    /// </summary>
    public class SellingTests : ServerOverHttp
    {
        [Fact]
        public void A_till_opens_a_ticket_adds_a_product_and_closes_it_paid_into_a_simplified_invoice()
        {
            // The sale closed here is two apples at 1.500 each, paid with 10 in cash.
            SellTwoApplesAndClose();

            // Query joins each row's columns with "|" using invariant formatting, so the expected
            // row reads series T, number 1, net 3.000 (2 × 1.500), the product, quantity 2.000,
            // price 1.500, 10.000 paid and 7.000 change (10 − 3).
            Assert.Equal(new[] { "T|1|3.000|Manzana|2.000|1.500|10.000|7.000" }, Query(
                "select i.Serie, i.Number, i.Net, l.ProductName, l.Quantity, l.ProductPrice, p.PaidAmount, p.ChangeAmount" +
                " from Invoice i join InvoiceItem ii on ii.InvoiceId = i.Id join TicketLine l on l.TicketId = ii.ItemId join DocumentPayment p on p.InvoiceId = i.Id"));
        }

        [Fact]
        public void A_line_added_to_a_ticket_comes_back_to_the_till_with_its_sale_formats_ratio_and_print_mode()
        {
            var ticket = OpenDayAndTicket();
            // The catalogue product is read separately here so the print mode of the returned line
            // can be compared with it.
            var product = Send<GetSaleableAsMainBySaleFormatIdResponse>(new GetSaleableAsMainBySaleFormatIdRequest { SaleFormatId = saleFormatId, TicketId = ticket.Id }).Product;

            var line = AddApples(ticket.Id, 2).Lines.Single().Product;

            // Comparing two tuples checks both the ratio of 1 and the print mode in a single
            // assertion.
            Assert.Equal((1m, product.PrintMode), (line.SaleFormatRatio, line.PrintMode));
        }

        [Fact]
        public void Closing_a_ticket_without_lines_is_refused_and_makes_no_invoice()
        {
            var ticket = OpenDayAndTicket();

            // The server's refusal reaches the client through Send as a typed
            // EmptyTicketException, carrying the id of the ticket.
            var error = Assert.Throws<EmptyTicketException>(() => Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = ticket.Id,
                Params = { InvoiceType = DocumentType.BasicInvoice, Payments = new PaymentDTO[0] }
            }));

            Assert.Equal(ticket.Id, error.TicketId);
            // No row in Invoice shows that the refused close wrote nothing.
            Assert.Empty(Query("select Id from Invoice"));
        }

        [Fact]
        public void Diners_sent_without_a_till_are_set_on_the_ticket_through_the_till_that_opened_it()
        {
            var ticket = OpenDayAndTicket();
            // The request is built with its own Sender, a WebAdmin with no PosId, because Send
            // would overwrite Sender with the till; the version is copied from the till, which
            // read it from /version/.
            var request = new SetTableCompanionsRequest { TicketId = ticket.Id, TableCompanions = 4, Sender = new SenderDTO { MachineType = MachineType.WebAdmin, UserId = 1, LanguageCode = "es", ApplicationVersion = till.ApplicationVersion } };

            // The request is posted directly to the bus URL, since Send cannot be used without
            // replacing the sender.
            using (var client = HttpClientFactory.Create())
                Assert.IsType<SetTableCompanionsResponse>(request.Post(client, busUrl));
            // The database value is read back to confirm that the ticket now has 4 diners.
            Assert.Equal(new[] { "4" }, Query("select TableCompanions from Ticket where Id = " + ticket.Id));
        }

        [Fact]
        public void A_phone_no_customer_has_gives_a_blank_customer_form_with_the_country_codes()
        {
            // No customer was saved with this phone number.
            var customer = Send<GetCustomerByPhoneResponse>(new GetCustomerByPhoneRequest { Phone = "600000000" }).Customer;

            // Id 0 means the returned customer form is a new, unsaved one.
            Assert.Equal(0, customer.Id);
            Assert.Contains("ES", customer.ExistingCountryCodes);
        }

        [Fact]
        public void A_customers_delivery_address_is_removed()
        {
            // CreateCustomer returns an empty form that is filled in here and then saved.
            var customer = Send<CreateCustomerResponse>(new CreateCustomerRequest()).Data;
            customer.FiscalName = "Ana Pérez";
            customer.CountryCode = "ES";
            customer.ValidForAllPosGroups = true;
            Send<SaveCustomerResponse>(new SaveCustomerRequest { Data = customer });
            // The save response is not used; the new id is found by the fiscal name, which is
            // unique in this database.
            var customerId = int.Parse(Query("select Id from Customer where FiscalName = 'Ana Pérez'").Single());
            var address = new AddressDTO { Street = "Calle Mayor 1", City = "Teruel", Region = "Teruel", ZipCode = "44001" };
            Send<AddDeliveryAddressResponse>(new AddDeliveryAddressRequest { CustomerId = customerId, Address = address });

            // The address passed for removal has the same field values as the one just added.
            Send<RemoveDeliveryAddressResponse>(new RemoveDeliveryAddressRequest { CustomerId = customerId, Address = address });

            Assert.Empty(Send<GetCustomerAddressesResponse>(new GetCustomerAddressesRequest { CustomerId = customerId }).Addresses.DeliveryAddresses);
        }

        [Fact]
        public void The_web_tills_log_lines_are_written_to_its_own_file_beside_the_servers_log()
        {
            // The server's logging, as Program.Main reads it beside the program.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            // The till's file is expected beside the single rolling file appender of the config,
            // named after the LogId "7" that the body sends.
            var tillLog = Path.Combine(Path.GetDirectoryName(LogManager.GetRepository().GetAppenders().OfType<RollingFileAppender>().Single().File), "client.7.log.txt");
            try
            {
                using (var client = new HttpClient())
                {
                    // One log line is sent at Level 1 for log id "7".
                    var lines = new StringContent("{\"LogId\":\"7\",\"Lines\":[{\"Date\":\"2026-12-01T10:00:00\",\"Level\":1,\"Message\":\"Ticket abierto\"}]}");
                    var response = client.PostAsync("http://127.0.0.1:" + serverSettings.HttpPort + "/log/", lines).Result;
                    // If the post fails, the response body becomes the assertion's message.
                    Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
                }

                // The expected text shows Level 1 written as INFO, followed by the message.
                Assert.Contains("INFO  : Ticket abierto", File.ReadAllText(tillLog));
            }
            finally
            {
                // Resetting log4net stops the appenders so later tests log nowhere, and it frees
                // the file for the delete below.
                LogManager.ResetConfiguration();
                File.Delete(tillLog);
            }
        }

        [Fact]
        public void A_returned_menu_takes_its_items_one_by_one_up_to_its_group_limit_and_no_more()
        {
            // The menu's dessert group admits 2 items; every dessert request adds one apple with
            // quantity -1 under the menu header.
            var (_, dessert) = ReturnAMenuOfTwoDesserts();

            Send<AddTicketLineResponse>(dessert());
            // The first dessert was already added; this second one returns the ticket's lines.
            var lines = Send<AddTicketLineResponse>(dessert()).Ticket.Lines;

            // The two desserts go on one line.
            Assert.Equal(new[] { -1m, -2m }, lines.Select(x => x.Quantity));
            // A third dessert would be the group's third item, so the server refuses it.
            var error = Assert.Throws<OperationException>(() => Send<AddTicketLineResponse>(dessert()));
            Assert.Equal("El grupo Postre del menú admite como máximo 2 elementos", error.Message);
        }

        [Fact]
        public void A_ticket_with_a_returned_menu_short_of_its_items_can_be_divided()
        {
            var (ticket, dessert) = ReturnAMenuOfTwoDesserts();
            // Only one of the two dessert places is used, leaving the returned menu short of its
            // items.
            Send<AddTicketLineResponse>(dessert());

            // Only the division proposal is requested; nothing is split.
            var division = Send<CreateTicketDivisionResponse>(new CreateTicketDivisionRequest { TicketId = ticket.Id }).Division;

            // An empty Error string means the division was offered without any complaint.
            Assert.Equal("", division.Error);
        }

        /// <summary>
        /// A menu of up to two desserts returned at the till: its header added with quantity -1 to a new
        /// ticket; <c>dessert</c> is the request that adds one apple to it as a dessert, also with -1.
        /// </summary>
        private (TicketDTO ticket, Func<AddTicketLineRequest> dessert) ReturnAMenuOfTwoDesserts()
        {
            // The menu's sale format id is only known after the save, so it is declared outside
            // the unit of work.
            int menuFormatId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var desserts = new Category("Postres");
                var second = new PreparationOrder("Segundos", 2);
                // The menu takes the VAT with id 1, the same one LoadShop gives the apple.
                var menu = new Menu("Menú del día") { Vat = session.Get<Vat>(1) };
                // The single group "Postre" allows at most 2 items from the desserts category and
                // uses the "Segundos" preparation order.
                menu.SetGroups(new[] { new MenuGroup("Postre", second, 2, desserts) });
                var format = SaleFormat.Base(menu);
                session.Save(desserts);
                session.Save(second);
                session.Save(menu);
                // The category, the preparation order and the menu are saved before the format
                // that refers to them.
                session.Save(format);
                tx.Commit();
                // The id is read after Commit, when the save has given it a value.
                menuFormatId = format.Id;
            }
            var ticket = OpenDayAndTicket();
            // The apple as the catalogue serves it for this ticket; its fields fill both the
            // header line and the dessert lines.
            var apple = Send<GetSaleableAsMainBySaleFormatIdResponse>(new GetSaleableAsMainBySaleFormatIdRequest { SaleFormatId = saleFormatId, TicketId = ticket.Id }).Product;
            // Every line this builds returns one unit (quantity -1) and is tagged with group
            // "Postre"; the type, sale format and owner line are what separate a header from an
            // item.
            AddTicketLineRequest Line(SoldProductType type, int formatId, int? ownerId) => new AddTicketLineRequest
            {
                TicketId = ticket.Id, Quantity = -1, OwnerId = ownerId,
                Product = new SoldProductDTO
                {
                    Type = type, ProductName = apple.Name, Price = apple.Price.Value, VatId = apple.VatId, VatRate = apple.VatRate,
                    PriceListId = apple.PriceListId, PreparationTypeId = apple.PreparationTypeId, PreparationOrderId = apple.PreparationOrderId,
                    SaleFormatId = formatId, SaleFormatName = apple.SaleFormatName, SaleFormatRatio = 1, GroupName = "Postre"
                }
            };

            // The header has no owner line and uses the menu's sale format; it is the only line on
            // the new ticket.
            var header = Send<AddTicketLineResponse>(Line(SoldProductType.MenuHeader, menuFormatId, null)).Ticket.Lines.Single();
            // The returned function builds a new request on each call, and each request hangs
            // under the header by its id.
            return (ticket, () => Line(SoldProductType.MenuItem, saleFormatId, header.Id));
        }

        [Fact]
        public void The_servers_log_is_in_the_zip_of_the_server_logs_the_administration_downloads()
        {
            // Logging is configured so that the server's own log file exists and receives the
            // line.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            try
            {
                // The Guid makes the line unique, so finding it in the zip proves it came from
                // this run.
                var line = "Registro " + Guid.NewGuid();
                LogManager.GetLogger(typeof(SellingTests)).Info(line);

                var response = Send<GetServerLogsResponse>(new GetServerLogsRequest());

                using var zip = new ZipFile(new MemoryStream(response.ZipContent));
                // Single requires exactly one entry in the zip to end with the server log's file
                // name.
                var log = zip.Cast<ZipEntry>().Single(e => e.Name.EndsWith("AgoraServer.log.txt"));
                Assert.Contains(line, new StreamReader(zip.GetInputStream(log)).ReadToEnd());
            }
            finally
            {
                // Resetting the logging keeps this configuration from affecting the tests that
                // follow.
                LogManager.ResetConfiguration();
            }
        }
    }
}
