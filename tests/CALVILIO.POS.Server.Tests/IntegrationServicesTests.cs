/*
 * Sends IntegrationServices requests to the administration host's bus and checks the replies and
 * the database: validating malformed data, importing products, a purchase invoice and sales
 * orders, and exporting master data. Each test first adds an IntegrationServices licence to the
 * licence container resolved from IoC, in memory only, because the licence check stays in force.
 * Tests that import orders refer to rows the base fixture already holds (the POS, the apple
 * product, sale center and sale format), read through Query or its fields.
 */
using System.Linq;
using System.Xml.Linq;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// IntegrationServices' requests as the program sends them: to the administration host's bus,
    /// without logging in, on a server with the integration services, sale formats and stock
    /// modules on (and, added by the test in memory, a licence for it: the licence check stays).
    /// </summary>
    public class IntegrationServicesTests : ServerOverHttp
    {
        /// <summary>
        /// The base class applies this lambda to the server settings, turning on the three modules
        /// these requests need.
        /// </summary>
        public IntegrationServicesTests() : base(settings => { settings.EnableIntegrationServicesModule = true; settings.EnableSaleFormatsModule = true; settings.EnableStockModule = true; }) { }

        [Fact]
        public void Validating_a_file_without_logging_in_reports_its_errors()
        {
            // Without this licence the requests below would be refused, since the check is not
            // switched off. It is added per test because each test builds a new fixture.
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("TEST-IS", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
            // The Families element is never closed, so the XML is malformed. Validation must fail,
            // and its message must name that element.
            var response = SendToAdmin<ValidateDataResponse>(new ValidateDataRequest { Data = "<Import><Families></Import>" });

            Assert.False(response.Success);
            Assert.Contains("Families", response.ErrorMessage);
        }

        [Fact]
        public void An_additional_sale_format_exports_its_own_warning_minutes()
        {
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("TEST-IS", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
            // Product 9011 carries one extra sale format, 9012, holding two units (Ratio 2), with
            // a 15-minute preparation time and a 10-minute warning.
            var import = SendToAdmin<ImportDataResponse>(new ImportDataRequest
            {
                Data = @"<Export><Products><Product Id=""9011"" Name=""Zumo"" VatId=""1""><AdditionalSaleFormats>
                           <SaleFormat Id=""9012"" Name=""Jarra"" Ratio=""2"" PreparationTimeInMinutes=""15"" PreparationTimeWarningMinutes=""10"" />
                         </AdditionalSaleFormats></Product></Products></Export>"
            });
            // The server's error message is the assertion's text, so a failed import shows why.
            Assert.True(import.Success, import.ErrorMessage);

            // Only the Products type is exported, which is enough to contain the sale format
            // imported above.
            var export = SendToAdmin<ExportMasterDataResponse>(new ExportMasterDataRequest { Params = { Types = new[] { "Products" } } });

            // Elements are matched on their local name, so any namespace in the export is ignored.
            // Single also fails if format 9012 appears twice.
            var format = XDocument.Parse(export.Data).Descendants().Single(x => x.Name.LocalName == "SaleFormat" && (string)x.Attribute("Id") == "9012");
            // The value must come back unchanged, and it must differ from the warning minutes
            // checked next, so the two cannot be swapped.
            Assert.Equal("15", (string)format.Attribute("PreparationTimeInMinutes"));
            Assert.Equal("10", (string)format.Attribute("PreparationTimeWarningMinutes"));
        }

        [Fact]
        public void A_purchase_invoice_with_totals_and_no_delivery_notes_imports()
        {
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("TEST-IS", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
            // A supplier invoice whose totals are all zero, with empty delivery notes, payments
            // and taxes, which is the shape the test name describes.
            var response = SendToAdmin<ImportDataResponse>(new ImportDataRequest
            {
                Data = @"<Export><PurchaseInvoices><PurchaseInvoice Serie=""FC"" Number=""1"" Date=""2026-01-15"" Accounted=""false"">
                           <Supplier Id=""1"" FiscalName=""Frutas Peña SL"" Cif=""B12345678"" Street=""Calle Mayor 1"" City=""Teruel"" Region=""Teruel"" ZipCode=""44001"" ApplySurcharge=""false"" />
                           <IncomingDeliveryNotes /><Payments />
                           <Totals GrossAmount=""0"" NetAmount=""0"" SurchargeAmount=""0"" VatAmount=""0""><Taxes /></Totals>
                         </PurchaseInvoice></PurchaseInvoices></Export>"
            });

            Assert.True(response.Success, response.ErrorMessage);
            // Query returns each row as its columns joined by '|', so one invoice FC number 1
            // gives the single string FC|1.
            Assert.Equal(new[] { "FC|1" }, Query("select Serie, Number from PurchaseInvoice"));
        }

        [Fact]
        public void Importing_an_order_numbered_below_its_series_last_number_keeps_that_last_number()
        {
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("TEST-IS", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
            // PI is left at 10 and P made the workplace's order series again, so PI takes pending orders.
            var master = SendToAdmin<ImportDataResponse>(new ImportDataRequest
            {
                Data = @"<Export><Customers><Customer Id=""9101"" FiscalName=""Ana López"" /></Customers>
                         <Series><SalesOrder Name=""PI"" LastNumber=""10"" DocumentType=""SalesOrder"" /><SalesOrder Name=""P"" DocumentType=""SalesOrder"" /></Series></Export>"
            });
            // Series PI must exist with last number 10 before an order in it is imported.
            Assert.True(master.Success, master.ErrorMessage);

            // Order number 3 is below PI's last number of 10. The POS and product ids are read
            // from the database and spliced in, along with the fixture's sale center and sale
            // format ids.
            var import = SendToAdmin<ImportDataResponse>(new ImportDataRequest
            {
                Data = $@"<Export><SalesOrders><SalesOrder Serie=""PI"" Number=""3"" Status=""Pending"" DeliveryDate=""2026-01-15T13:00:00"" BusinessDay=""2026-01-15"" Date=""2026-01-15T12:00:00"" VatIncluded=""true"">
                           <Customer Id=""9101"" FiscalName=""Ana López"" Cif="""" Street="""" City="""" Region="""" ZipCode="""" ApplySurcharge=""false"" CountryCode=""ES"" />
                           <Pos Id=""{Query("select Id from Pos").Single()}"" Name=""Caja"" /><User Id=""1"" Name=""Admin"" /><SaleCenter Id=""{saleCenterId}"" Name=""Tienda"" Location=""Mostrador"" />
                           <Lines><Line Index=""0"" Type=""Standard"" ProductId=""{Query("select Id from Product where Name = 'Manzana'").Single()}"" ProductName=""Manzana"" SaleFormatId=""{saleFormatId}"" SaleFormatName=""Manzana"" SaleFormatRatio=""1""
                             MainBarcode="""" ProductPrice=""1.5"" VatId=""1"" VatRate=""0.21"" SurchargeRate=""0"" Quantity=""2"" UserId=""1"" UnitPrice=""1.5"" DiscountRate=""0"" CashDiscount=""0"" OfferCode="""" OfferId="""" ParentIndex="""" PreparationOrderId="""" PreparationTypeId="""" ProductCostPrice="""" /></Lines>
                           <Discounts DiscountRate=""0"" CashDiscount=""0"" /><Payments />
                         </SalesOrder></SalesOrders></Export>"
            });

            Assert.True(import.Success, import.ErrorMessage);
            // Importing order 3 must not lower the series' last number: it stays 10 rather than
            // becoming 3.
            Assert.Equal(new[] { "10" }, Query("select LastNumber from Serie where Name = 'PI'"));
        }

        [Fact]
        public void An_order_that_fails_to_import_with_a_card_payment_made_elsewhere_reports_its_own_error()
        {
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("TEST-IS", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
            // The order below refers to customer 9101, so that customer is imported first.
            Assert.True(SendToAdmin<ImportDataResponse>(new ImportDataRequest { Data = @"<Export><Customers><Customer Id=""9101"" FiscalName=""Ana López"" /></Customers></Export>" }).Success);
            // The same POS id is used twice below: for the order's Pos element and for the card
            // payment's PosId.
            var posId = Query("select Id from Pos").Single();
            // A pending order in P, the workplace's own order series, is refused when it is saved.
            var import = SendToAdmin<ImportDataResponse>(new ImportDataRequest
            {
                Data = $@"<Export><SalesOrders><SalesOrder Serie=""P"" Number=""1"" Status=""Pending"" DeliveryDate=""2026-01-15T13:00:00"" BusinessDay=""2026-01-15"" Date=""2026-01-15T12:00:00"" VatIncluded=""true"">
                           <Customer Id=""9101"" FiscalName=""Ana López"" Cif="""" Street="""" City="""" Region="""" ZipCode="""" ApplySurcharge=""false"" CountryCode=""ES"" />
                           <Pos Id=""{posId}"" Name=""Caja"" /><User Id=""1"" Name=""Admin"" /><SaleCenter Id=""{saleCenterId}"" Name=""Tienda"" Location=""Mostrador"" />
                           <Lines><Line Index=""0"" Type=""Standard"" ProductId=""{Query("select Id from Product where Name = 'Manzana'").Single()}"" ProductName=""Manzana"" SaleFormatId=""{saleFormatId}"" SaleFormatName=""Manzana"" SaleFormatRatio=""1""
                             MainBarcode="""" ProductPrice=""1.5"" VatId=""1"" VatRate=""0.21"" SurchargeRate=""0"" Quantity=""2"" UserId=""1"" UnitPrice=""1.5"" DiscountRate=""0"" CashDiscount=""0"" OfferCode="""" OfferId="""" ParentIndex="""" PreparationOrderId="""" PreparationTypeId="""" ProductCostPrice="""" /></Lines>
                           <Discounts DiscountRate=""0"" CashDiscount=""0"" />
                           <Payments><Payment MethodId=""1"" MethodName=""Tarjeta"" Amount=""3"" PaidAmount=""3"" ChangeAmount=""0"" TipAmount=""0"" Date=""2026-01-15T12:00:00"" PosId=""{posId}"" IsPrepayment=""false"">
                             <CardTransaction TransactionId=""T-1"" XmlDetails="""" TransactionType=""Redsys"" /></Payment></Payments>
                         </SalesOrder></SalesOrders></Export>"
            });

            // The order pays 3 by card, two apples at 1.5 each. Saving it in series P still makes
            // the import fail.
            Assert.False(import.Success);
            // The message checked is the text the refused save gives, not a generic import
            // failure.
            Assert.Contains("ya está activo", import.ErrorMessage);
        }
    }
}
