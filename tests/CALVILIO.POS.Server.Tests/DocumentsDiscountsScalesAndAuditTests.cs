/*
 * Drives a till and the administration over HTTP through refunds, conversions, delivery-note
 * invoicing, discounts, the scale export and the audit monitor, and checks most outcomes by
 * querying database rows directly. Tickets come from TicketWithApples, which opens the business
 * day on its first call in a test, remembered in dayOpened, and afterwards only creates new
 * tickets. SaveCustomer stores one customer and returns the buyer DTO that tickets and invoices
 * carry, and Cash builds a single cash payment. Some tests first change the till, the workplace, a
 * product or the server settings in a committed unit of work so that the requests that follow see
 * the change.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A till and the administration over HTTP: a standard invoice refunded whole, a simplified
    /// invoice made standard, delivery notes invoiced together, a named discount, the scale
    /// system's export and the audit monitor's queries.
    /// </summary>
    public class DocumentsDiscountsScalesAndAuditTests : ServerOverHttp
    {
        [Fact]
        public void A_standard_invoice_refunded_whole_gives_a_credit_note_that_points_to_it()
        {
            var customer = SaveCustomer();
            var ticket = TicketWithApples(2, customer);
            // The customer is set both on the ticket, inside TicketWithApples, and in the close
            // parameters.
            var invoice = Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = ticket.Id,
                Params = { InvoiceType = DocumentType.StandardInvoice, BuyerCustomer = customer, Payments = Cash(3m) }
            }).Sale;

            // The refund names the invoice by the DocumentId of the sale the close returned, and
            // pays back the same 3.00 the invoice took.
            Send<RefundInvoiceFromPosResponse>(new RefundInvoiceFromPosRequest
            {
                InvoiceId = invoice.DocumentId,
                Params = { InvoiceType = DocumentType.StandardRefund, BuyerCustomer = customer, Payments = Cash(3m) }
            });

            // The one row pairs the refund's serie, number and net with the serie and number of
            // the invoice it relates to; two apples come to 3.000, so the refund's net is -3.000.
            Assert.Equal(new[] { "FD|1|-3.000|F|1" }, Query(
                "select r.Serie, r.Number, r.Net, o.Serie, o.Number from Invoice r join Invoice o on o.Id = r.RelatedInvoiceId where r.Type = 4"));
        }

        [Fact]
        public void The_fiscal_summary_gives_a_series_with_surcharge_the_net_of_its_invoices_once()
        {
            // The apples at 10 % VAT, which carries a 1.4 % surcharge for customers who pay it.
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // This is committed before the ticket is built, because TicketWithApples copies
                // the VAT that the server reports for the sale format into the line.
                UnitOfWork.CurrentSession.Get<SaleFormat>(saleFormatId).Product.Vat = UnitOfWork.CurrentSession.Get<Vat>(3);
                tx.Commit();
            }
            var customer = SaveCustomer();
            // Set only on the returned DTO after it was saved, so the surcharge rides on the
            // ticket and close requests rather than on the stored customer.
            customer.ApplySurcharge = true;
            Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = TicketWithApples(2, customer).Id,
                Params = { InvoiceType = DocumentType.StandardInvoice, BuyerCustomer = customer, Payments = Cash(4m) }
            });

            // All the database's PosGroup ids are sent, so no till is left out; the response's
            // Result.Data is the guid the report is then downloaded by.
            var print = Send<GetDailyFiscalSummaryReportWebPrintResultResponse>(new GetDailyFiscalSummaryReportWebPrintResultRequest
            {
                From = DateTime.Today, To = DateTime.Today, PosGroupsIds = Query("select Id from PosGroup").Select(int.Parse).ToArray()
            }).Result;
            string[] lines;
            // The print data is fetched from the admin HTTP port, read as ASCII and split into
            // lines.
            using (var client = new HttpClient())
                lines = Encoding.ASCII.GetString(client.GetByteArrayAsync("http://127.0.0.1:" + serverSettings.HttpAdminPort + "/download/print-data?guid=" + print.Data).Result).Split('\n');

            // The series line ends in the net of its one invoice, which is the day's total.
            var serie = lines.Single(l => l.Contains("F 1-1 (1) "));
            var total = lines.First(l => l.Contains("Total: "));
            // Takes the text after the 10-character "F 1-1 (1) " and after the 7-character "Total:
            // ", trimmed; a series line ending in "3.00" matches a total line "Total: 3.00", so
            // the net is counted once and not doubled by the surcharge.
            Assert.Equal(total.Substring(total.IndexOf("Total: ") + 7).Trim(), serie.Substring(serie.IndexOf("F 1-1 (1) ") + 10).Trim());
        }

        [Fact]
        public void A_simplified_invoice_converts_into_a_standard_one_for_a_customer()
        {
            // The till prints the standard invoice it makes, on its template as the retail
            // loader gives it (no printer is set, so nothing goes out).
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // Single() assumes the database holds one till.
                var pos = UnitOfWork.CurrentSession.QueryOver<Pos>().List().Single();
                var template = UnitOfWork.CurrentSession.QueryOver<EscPosTemplate>().List().First();
                // A chained assignment gives all four document kinds the first ESC/POS template.
                pos.TicketOptions.PrintTemplate = pos.BasicInvoiceOptions.PrintTemplate = pos.StandardInvoiceOptions.PrintTemplate = pos.DeliveryNoteOptions.PrintTemplate = template;
                tx.Commit();
            }
            var customer = SaveCustomer();
            // The ticket has no customer; the customer arrives only with the conversion.
            var ticket = TicketWithApples(1, null);
            var invoice = Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = ticket.Id,
                Params = { InvoiceType = DocumentType.BasicInvoice, Payments = Cash(2m) }
            }).Sale;

            Send<ConvertToStandardInvoiceFromPosResponse>(new ConvertToStandardInvoiceFromPosRequest { BasicInvoiceId = invoice.DocumentId, Params = { Customer = customer } });

            // The new invoice F 1 carries the customer's CIF and relates to the simplified invoice
            // T 1 it came from.
            Assert.Equal(new[] { "F|1|B12345674|T|1" }, Query(
                "select i.Serie, i.Number, i.CustomerCif, o.Serie, o.Number from Invoice i join Invoice o on o.Id = i.RelatedInvoiceId where i.Type = 1"));
        }

        [Fact]
        public void Two_delivery_notes_of_a_customer_are_invoiced_into_one_invoice()
        {
            var customer = SaveCustomer();
            // Quantities 1 and 2 go on separate tickets, each turned into its own delivery note;
            // ToArray runs the requests once here, where a lazy Select would send them again on
            // each enumeration.
            var notes = new[] { 1, 2 }.Select(quantity =>
                Send<CreateDeliveryNoteFromPosResponse>(new CreateDeliveryNoteFromPosRequest { TicketId = TicketWithApples(quantity, customer).Id }).Sale.DocumentId).ToArray();

            // 5.00 covers the 4.50 of three apples.
            Send<CreateDeliveryNotesInvoiceFromPosResponse>(new CreateDeliveryNotesInvoiceFromPosRequest
            {
                DeliveryNoteIds = notes,
                Params = { InvoiceType = DocumentType.StandardInvoice, BuyerCustomer = customer, Payments = Cash(5m) }
            });

            // One group: invoice F 1 with net 4.500 (three apples at 1.50) and two items of type
            // D, as many as the notes invoiced.
            Assert.Equal(new[] { "F|1|4.500|D|2" }, Query(
                "select i.Serie, i.Number, i.Net, ii.ItemType, count(*) from Invoice i join InvoiceItem ii on ii.InvoiceId = i.Id group by i.Serie, i.Number, i.Net, ii.ItemType"));
        }

        [Fact]
        public void A_delivery_note_invoiced_from_the_administration_is_answered_with_the_admin_invoice_response()
        {
            var customer = SaveCustomer();
            var note = Send<CreateDeliveryNoteFromPosResponse>(new CreateDeliveryNoteFromPosRequest { TicketId = TicketWithApples(1, customer).Id }).Sale.DocumentId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // The administration's invoices take the workplace's web series.
                var serie = new Serie(DocumentType.StandardInvoice, "FW");
                UnitOfWork.CurrentSession.Save(serie);
                var workplace = UnitOfWork.CurrentSession.Get<Workplace>(1);
                workplace.WebStandardInvoiceSerie = serie;
                workplace.CanCreateDocumentsInWebAdmin = true;
                tx.Commit();
            }

            // Unlike the till's request, the admin one names the till, looked up by name, and the
            // business day.
            Send<CreateDeliveryNotesInvoiceFromAdminRespone>(new CreateDeliveryNotesInvoiceFromAdminRequest
            {
                DeliveryNoteIds = new[] { note },
                Params = { InvoiceType = DocumentType.StandardInvoice, BuyerCustomer = customer, Payments = Cash(1.5m), PosId = int.Parse(Query("select Id from Pos where Name = 'Caja'").Single()), BusinessDay = DateTime.Today }
            });

            // The unfiltered join yields only this row, so the one invoice took the FW serie and
            // holds the single note's 1.500.
            Assert.Equal(new[] { "FW|1.500|D" }, Query("select i.Serie, i.Net, ii.ItemType from Invoice i join InvoiceItem ii on ii.InvoiceId = i.Id"));
        }

        [Fact]
        public void A_named_discount_of_ten_percent_takes_ten_percent_off_a_ticket()
        {
            // Create returns a blank discount that is filled in and saved; the id is read back
            // from the full list, where Single() expects this to be the only discount.
            var discount = Send<CreateNamedDiscountResponse>(new CreateNamedDiscountRequest()).Data;
            discount.Name.DefaultValue = "Diez por ciento";
            discount.Code = "D10";
            discount.PercentageOrCash = 10;
            // Rate mode makes the 10 a percentage rather than an amount of cash.
            discount.Mode = DiscountMode.Rate;
            discount.ValidForAllPosGroups = true;
            Send<SaveNamedDiscountResponse>(new SaveNamedDiscountRequest { Data = discount });
            var discountId = Send<GetAllNamedDiscountsResponse>(new GetAllNamedDiscountsRequest()).All.Single().Id;

            var ticket = TicketWithApples(2, null);
            Send<SetTicketNamedDiscountResponse>(new SetTicketNamedDiscountRequest { TicketId = ticket.Id, DiscountId = discountId });
            Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = ticket.Id,
                Params = { InvoiceType = DocumentType.BasicInvoice, Payments = Cash(5m) }
            });

            // Two apples come to 3.00, and 10 % off leaves 2.700; the 5.00 paid is more than that,
            // and the cash payment gives change.
            Assert.Equal(new[] { "2.700" }, Query("select Net from Invoice"));
        }

        [Fact]
        public void A_dibal_installation_exports_dibals_product_file()
        {
            // A unique folder under the temp path, so runs do not see each other's files.
            var folder = Path.Combine(Path.GetTempPath(), "scales-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The settings the server reads (its own copy, given on its command line).
            var store = IoC.Container.Resolve<CALVILIO.POS.Infrastructure.System.IObjectPersister<CALVILIO.POS.Infrastructure.Configuration.ServerSettings>>();
            var settings = store.Load();
            try
            {
                settings.EnableScaleSystemModule = true;
                settings.ScaleType = ScaleType.Dibal;
                settings.ScaleSystemWorkingFolder = folder;
                settings.ScaleSystemExporterPath = "/bin/true";
                // Saved before the request so the server reads the scale settings when it handles
                // it; /bin/true exits at once with success, so only the file written into the
                // folder is checked.
                store.Save(settings);
                // The apple, with its PLU and data sheet, on the one category of a scale counter.
                using (UnitOfWork.Start())
                using (var tx = UnitOfWork.Current.BeginTransaction())
                {
                    var session = UnitOfWork.CurrentSession;
                    var product = session.Get<SaleFormat>(saleFormatId).Product;
                    var category = new Category("Báscula");
                    session.Save(category);
                    product.PriceLookUpCode = "101";
                    product.AddCategory(category);
                    session.Save(new ProductDataSheet("Manzana golden", Guid.Empty, product));
                    // The counter shows the new category at the sale center's default price list,
                    // which gives the apple its price on the scale.
                    session.Save(new ScaleCounter("Mostrador fruta", session.Get<Workplace>(1))
                    {
                        Number = 1,
                        Category = category,
                        PriceList = session.Get<SaleCenter>(saleCenterId).DefaultPriceList
                    });
                    tx.Commit();
                }

                Send<SendScaleSystemConfigurationResponse>(new SendScaleSystemConfigurationRequest());

                // Exactly one file is written, and it is named Products.txt.
                Assert.Equal(new[] { "Products.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName).ToArray());
                // The byte order mark is trimmed first; the PLU "101" is written as six digits,
                // 000101, followed by spaces and the name.
                Assert.StartsWith("000101   Manzana", File.ReadAllText(Path.Combine(folder, "Products.txt")).TrimStart('\uFEFF'));
            }
            finally
            {
                // The folder is deleted whether or not the assertions pass.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void The_audit_monitor_lists_the_standard_queries_and_a_saved_query_is_listed_again()
        {
            var options = Send<GetAuditMonitorOptionsResponse>(new GetAuditMonitorOptionsRequest());
            // The comparison is in this exact order.
            Assert.Equal(new[] { "Todos los eventos", "Eventos de importancia alta", "Eventos de importancia baja", "Eventos de importancia media" },
                options.Queries.Select(x => x.Name).ToArray());
            // Every standard query is read-only and lists at least one event.
            Assert.All(options.Queries, x => Assert.True(x.IsReadOnly && x.Events.Length > 0));

            try
            {
                // The events with ids 10001 to 10003, in the order the options list them.
                var events = options.AllEvents.Where(x => x.Id >= 10001 && x.Id <= 10003).ToArray();
                Send<SaveAuditQueryResponse>(new SaveAuditQueryRequest { Query = new AuditQueryDTO { OriginalName = "", Name = "Cajas", Events = events } });

                var saved = Send<GetAuditMonitorOptionsResponse>(new GetAuditMonitorOptionsRequest()).Queries.Single(x => x.Name == "Cajas");
                Assert.False(saved.IsReadOnly);
                // The saved query comes back editable with the same events in the same order.
                Assert.Equal(events.Select(x => x.Id), saved.Events.Select(x => x.Id));
            }
            finally
            {
                // Removes the file that saving the query leaves under audit-queries in the base
                // directory, even when an assertion fails.
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "audit-queries", "Cajas.custom"));
            }
        }

        [Fact]
        public void The_details_of_an_invoice_that_does_not_exist_come_back_empty()
        {
            // No invoice has id 999 in this database; the answer is an empty list of previews, not
            // an error.
            var details = Send<GetInvoiceDetailsResponse>(new GetInvoiceDetailsRequest { InvoiceId = 999 }).Details;
            Assert.Empty(details.Previews);
        }

        private BuyerCustomerDTO SaveCustomer()
        {
            var customer = Send<CreateCustomerResponse>(new CreateCustomerRequest()).Data;
            customer.FiscalName = "Fruterías Reunidas SL";
            customer.Cif = "B12345674";
            customer.CountryCode = "ES";
            customer.DocumentIdType = CustomerDocumentIdType.CIF;
            customer.ValidForAllPosGroups = true;
            Send<SaveCustomerResponse>(new SaveCustomerRequest { Data = customer });
            // The id is read from the database by CIF because the save response is not used; each
            // test calls SaveCustomer at most once, so Single() holds.
            var id = int.Parse(Query("select Id from Customer where Cif = 'B12345674'").Single());
            return new BuyerCustomerDTO { Id = id, Cif = customer.Cif, FiscalName = customer.FiscalName, BusinessName = "", CountryCode = "ES" };
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test opens its day on its first
        /// ticket.
        /// </summary>
        private bool dayOpened;

        /// <summary>A ticket with that many apples, for the customer when one is given.</summary>
        private TicketDTO TicketWithApples(decimal quantity, BuyerCustomerDTO customer)
        {
            // Only the first call goes through OpenDayAndTicket; later calls create a ticket at
            // the Tienda sale center's Mostrador location.
            var ticket = dayOpened
                ? Send<CreateNewTicketForLocationResponse>(new CreateNewTicketForLocationRequest { Location = { SaleCenterId = saleCenterId, SaleCenterName = "Tienda", SaleLocationName = "Mostrador" } }).Ticket
                : OpenDayAndTicket();
            dayOpened = true;
            // The server's view of the sale format for this ticket supplies the price, VAT,
            // surcharge and print fields copied into the line.
            var product = Send<GetSaleableAsMainBySaleFormatIdResponse>(new GetSaleableAsMainBySaleFormatIdRequest { SaleFormatId = saleFormatId, TicketId = ticket.Id }).Product;
            ticket = Send<AddTicketLineResponse>(new AddTicketLineRequest
            {
                TicketId = ticket.Id,
                Quantity = quantity,
                Product = new SoldProductDTO
                {
                    ProductName = product.Name, Price = product.Price.Value, VatId = product.VatId, VatRate = product.VatRate,
                    PriceListId = product.PriceListId, PreparationTypeId = product.PreparationTypeId, PrintMode = product.PrintMode,
                    SurchargeRate = product.SurchargeRate, SaleFormatId = product.SaleFormatId, SaleFormatName = product.SaleFormatName,
                    SaleFormatRatio = product.SaleFormatRatio
                }
            }).Ticket;
            // The customer is attached only when one is given, and the reply is not read.
            if (customer != null) Send<AbstractMessage>(new SetBuyerCustomerRequest { TicketId = ticket.Id, Customer = customer });
            return ticket;
        }

        private static PaymentDTO[] Cash(decimal amount)
        {
            return new[] { new PaymentDTO { MethodId = 1, IsCash = true, GiveChange = true, Amount = amount } };
        }
    }
}
