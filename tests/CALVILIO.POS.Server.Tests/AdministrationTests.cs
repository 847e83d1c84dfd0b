using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration's requests over HTTP to the server's bus: the print templates that
    /// ServerCfg --empty creates, a workplace connecting to the hub, and a product's data sheet.
    /// </summary>
    public class AdministrationTests : ServerOverHttp
    {
        [Fact]
        public void The_default_templates_are_listed_and_the_rdl_one_duplicates_with_its_a4_body()
        {
            var templates = Send<GetAllPrintTemplatesResponse>(new GetAllPrintTemplatesRequest()).All;
            Assert.Equal(2, templates.Length);

            var rdl = templates.Single(x => x.Name == "Plantilla RDL predeterminada");
            var copy = Send<DuplicateRdlTemplateResponse>(new DuplicateRdlTemplateRequest { Id = rdl.Id }).Data;
            Assert.Equal(0, copy.Id);
            Assert.NotEqual(rdl.Name, copy.Name);
            Assert.Equal("Ticket_A4.rdlc", copy.Body.FileName);
        }

        [Fact]
        public void A_workplace_asking_to_connect_to_the_hub_is_refused_without_a_hub_licence()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                UnitOfWork.CurrentSession.Get<Workplace>(1).ConnectionToken = "token-1";
                tx.Commit();
            }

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
                UnitOfWork.CurrentSession.Save(new ProductDataSheet("Antigua", Guid.Empty, product) { DeletionDate = DateTime.Today });
                tx.Commit();
            }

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
            Assert.Equal(1.5m, price.Prices.Single(x => x.PriceListName == "Tienda").MainPrice);
        }
    }
}
