/*
 * Covers administration requests that the tests send over HTTP to the server's bus. Each test
 * reads or changes the database seeded by the base class, which holds one apple sale format, one
 * sale center and its price list. Changes are made through UnitOfWork sessions in committed
 * transactions before the requests are sent. Some tests also fetch pages from the admin HTTP port.
 * Tests that write files beside the server or save settings remove them in finally blocks, so that
 * later tests start without them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Distributor;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.DistributorDataImporter.Import;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration's requests over HTTP to the server's bus: the print templates that
    /// ServerCfg --empty creates, a workplace connecting to the hub, a product's data sheet, sizes
    /// and colours, the reseller's settings, the price checker and the distributor's workbook.
    /// </summary>
    public class AdministrationTests : ServerOverHttp
    {
        [Fact]
        public void The_default_templates_are_listed_and_the_rdl_one_duplicates_with_its_a4_body()
        {
            var templates = Send<GetAllPrintTemplatesResponse>(new GetAllPrintTemplatesRequest()).All;
            // The empty database holds exactly two templates, one of them the RDL one found below.
            Assert.Equal(2, templates.Length);

            var rdl = templates.Single(x => x.Name == "Plantilla RDL predeterminada");
            var copy = Send<DuplicateRdlTemplateResponse>(new DuplicateRdlTemplateRequest { Id = rdl.Id }).Data;
            // An id of 0 means the duplicate comes back as unsaved data, not a stored template.
            Assert.Equal(0, copy.Id);
            Assert.NotEqual(rdl.Name, copy.Name);
            // The copy keeps the template's body file.
            Assert.Equal("Ticket_A4.rdlc", copy.Body.FileName);
        }

        [Fact]
        public void A_workplace_asking_to_connect_to_the_hub_is_refused_without_a_hub_licence()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // Gives workplace 1 the token that the request then presents.
                UnitOfWork.CurrentSession.Get<Workplace>(1).ConnectionToken = "token-1";
                tx.Commit();
            }

            // The token matches, yet the request is refused with a LicenseException.
            Assert.Throws<LicenseException>(() => Send<AbstractMessage>(new ValidateWorkplaceConnectionTokenRequest { ConnectionToken = "token-1" }));
        }

        [Fact]
        public void A_products_data_sheet_is_read_and_a_deleted_one_is_not()
        {
            int productId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var product = UnitOfWork.CurrentSession.Get<SaleFormat>(saleFormatId).Product;
                productId = product.Id;
                UnitOfWork.CurrentSession.Save(new ProductDataSheet("Manzana golden", Guid.Empty, product));
                // A second sheet for the same product, marked deleted today, which must not be
                // returned.
                UnitOfWork.CurrentSession.Save(new ProductDataSheet("Antigua", Guid.Empty, product) { DeletionDate = DateTime.Today });
                tx.Commit();
            }

            // productId + 100 stands for an id with no sheet, which adds nothing to the result.
            var sheets = Send<GetProductDataSheetsResponse>(new GetProductDataSheetsRequest { ProductIds = new[] { productId, productId + 100 } }).DataSheets;
            Assert.Equal("Manzana golden", Assert.Single(sheets).Text);
        }

        [Fact]
        public void The_prices_of_a_familys_products_are_given_per_price_list()
        {
            int familyId;
            using (UnitOfWork.Start())
                familyId = UnitOfWork.CurrentSession.Get<SaleFormat>(saleFormatId).Product.Family.Id;

            var prices = Send<GetProductPricesResponse>(new GetProductPricesRequest { FamilyIds = new[] { familyId }, CategoryIds = new[] { 0 } }).ProductPrices;

            var price = Assert.Single(prices);
            Assert.Equal(saleFormatId, price.SaleFormatId);
            Assert.Equal("Fruta", price.Family);
            // The seeded apple's price in the list named "Tienda" is 1.5.
            Assert.Equal(1.5m, price.Prices.Single(x => x.PriceListName == "Tienda").MainPrice);
        }

        [Fact]
        public void Two_sizes_and_two_colours_are_saved_and_read_back_in_their_order()
        {
            // Data = { ... } has no new, so C# sets Sizes on the Data that the request already
            // holds. A request whose Data were null would throw here.
            Send<SaveSizesResponse>(new SaveSizesRequest { Data = { Sizes = new[] { SizeNamed("S"), SizeNamed("M") } } });
            Send<SaveColorsResponse>(new SaveColorsRequest { Data = { Colors = new[] { ColourNamed("Rojo", System.Drawing.Color.Red), ColourNamed("Azul", System.Drawing.Color.Blue) } } });

            // The names must come back in the order they were saved.
            Assert.Equal(new[] { "S", "M" }, Send<EditSizesResponse>(new EditSizesRequest()).Data.Sizes.Select(x => x.Name.DefaultValue));
            var colours = Send<EditColorsResponse>(new EditColorsRequest()).Data.Colors;
            Assert.Equal(new[] { "Rojo", "Azul" }, colours.Select(x => x.Name.DefaultValue));
            // Colours are compared by ARGB because Color equality also compares how the colour was
            // named, not only its value.
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), colours[1].Value.ToArgb());
        }

        [Fact]
        public void The_resellers_admin_script_and_tools_password_are_served_from_its_settings_beside_the_server()
        {
            // The script file is written beside the test assembly, and the settings point to it by
            // its full path.
            var script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reseller-admin.js");
            File.WriteAllText(script, "window.reseller = 1;");
            new ResellerSettingsStore().Save(new ResellerSettings { IsResellerModeEnabled = true, AdminScript = script, ToolsPassword = "1234" });
            try
            {
                using (var client = new HttpClient())
                    Assert.Equal("window.reseller = 1;", client.GetStringAsync(AdminUrl + "/reseller/").Result);
                Assert.True(Send<ValidatePasswordForDistributorToolsResponse>(new ValidatePasswordForDistributorToolsRequest { Password = "1234" }).IsValid);
                // An empty password is refused, while the saved one is accepted.
                Assert.False(Send<ValidatePasswordForDistributorToolsResponse>(new ValidatePasswordForDistributorToolsRequest { Password = "" }).IsValid);
            }
            finally
            {
                // Both the settings file and the script are deleted even when an assertion fails.
                File.Delete(ResellerSettingsStore.DefaultSettingsFile);
                File.Delete(script);
            }
        }

        [Fact]
        public void The_price_checker_shows_a_products_name_and_price_by_its_barcode()
        {
            int priceListId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // The product keeps no sizes, colours or storage options, only the one barcode
                // that the page is then asked for.
                UnitOfWork.CurrentSession.Get<SaleFormat>(saleFormatId).Product.SetStorageAndBarcodeSettings(
                    new StorageAndBarcodeSettings(new Size[0], new Color[0], new StorageOptions[0], new[] { new ProductBarcode("8412345678905") }, false));
                // The page is asked with the price list of the seeded sale center.
                priceListId = UnitOfWork.CurrentSession.Get<SaleCenter>(saleCenterId).PriceList.Id;
                tx.Commit();
            }

            string page;
            using (var client = new HttpClient())
                page = client.GetStringAsync(AdminUrl + "/price-checker/?barcode=8412345678905&priceListId=" + priceListId).Result;

            Assert.Contains("Manzana", page);
            // The price is compared in its HTML-encoded form, as it stands in the page's markup.
            Assert.Contains(WebUtility.HtmlEncode(1.5m.ToCurrencyAndSymbolString()), page);
            Assert.DoesNotContain("###", page);
        }

        [Fact]
        public void The_distributors_workbook_is_exported_and_imported_back()
        {
            var workbook = Send<ExportDataToExcelResponse>(new ExportDataToExcelRequest()).ExcelBytes;

            // The workbook is checked with the loader that the importer uses, and any errors are
            // joined into the failure message.
            var data = IoC.Container.Resolve<IImportDataLoader>().Load(workbook);
            Assert.False(data.HasErrors, string.Join("\n", data.GetAllErrors()));
            Assert.Contains("Manzana", data.GetProducts().Select(x => x.ProductName));
            // The import finds the units, families and products the workbook names, and saves it.
            var imported = Send<ImportDataFromExcelResponse>(new ImportDataFromExcelRequest { ExcelContent = workbook });
            // The same bytes are then imported back through the bus, and any error message becomes
            // the failure message.
            Assert.True(imported.Success, imported.ErrorMessage);
        }

        [Fact]
        public void A_new_payment_methods_style_text_translation_is_stored_under_its_own_id()
        {
            // The server creates the new method's data, which is filled in and sent back to be
            // saved.
            var method = Send<CreatePaymentMethodResponse>(new CreatePaymentMethodRequest()).Data;
            method.Name.DefaultValue = "Bizum";
            method.Style.Text = new TranslatableStringDTO { DefaultValue = "Bizum", Translations = new[] { new TranslationDTO { LanguageCode = "en", Translation = "Bizum pay" } } };
            Send<SavePaymentMethodResponse>(new SavePaymentMethodRequest { Data = method });

            // Query returns each row as text, so the new method's id is parsed from its one row.
            var id = int.Parse(Query("select Id from PaymentMethod where Name = 'Bizum'").Single());
            // The English translation of the style text must be stored once, under the key derived
            // from the new method's id.
            Assert.Equal(new[] { CALVILIO.POS.Common.Localization.DBTranslationKeys.PaymentMethodStyleText(id) }, Query("select [Key] from TranslatableString where Translation = 'Bizum pay'"));
        }

        /// <summary>
        /// The admin HTTP port of the server under test, on the loopback address.
        /// </summary>
        private string AdminUrl => "http://127.0.0.1:" + serverSettings.HttpAdminPort;

        /// <summary>
        /// Name = { ... } sets DefaultValue on the Name that the DTO already holds.
        /// </summary>
        private static SizeForEditionDTO SizeNamed(string name) => new SizeForEditionDTO { Name = { DefaultValue = name } };

        private static ColorForEditionDTO ColourNamed(string name, System.Drawing.Color value) => new ColorForEditionDTO { Name = { DefaultValue = name }, Value = value };

        [Fact]
        public void The_products_are_listed_with_their_prices()
        {
            // Up to ten products are asked for, each with its prices.
            var products = Send<GetAllProductsResponse>(new GetAllProductsRequest { MaxProducts = 10, IncludePrices = true }).All;

            // The seeded database holds only the apple.
            var apple = Assert.Single(products);
            Assert.Equal("Manzana", apple.Name);
            Assert.True(apple.SaleableAsMain);
            Assert.Equal(1.5m, Assert.Single(apple.Prices).MainPrice);
        }
    }
}
