/*
 * Drives NHProductAvailabilityService against saved products with restricted availability. A limit
 * set on a product is consumed through its sale format. Removing the limit leaves the product
 * unavailable with no quantity. ClearLimits drops quantities only for products flagged
 * ResetAvailabilityQuantity. SaveRestrictedProduct writes each product with its own VAT id and a
 * base sale format.
 */
using System.Linq;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services.Impl;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// NHProductAvailabilityService over the ProductAvailability table of a fresh schema, and the
    /// priced-product query (FindPricedProductById) that reads it.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class ProductAvailabilityTests
    {
        private readonly NHProductAvailabilityService service = new NHProductAvailabilityService();
        private readonly NHProductRepository products = new NHProductRepository(new QueryProvider());

        /// <summary>
        /// Returns the product id, then the base format id; callers index the result the same way.
        /// </summary>
        private int[] SaveRestrictedProduct(string name, int vatId, bool resetAvailabilityQuantity)
        {
            return Persist.InUnitOfWork(() =>
            {
                var vat = new Vat(vatId, "IVA " + vatId, 0.10m, 0m);
                new NHVatRepository().SaveNew(vat);
                var product = new Product(name) { Vat = vat, HasRestrictedAvailability = true, ResetAvailabilityQuantity = resetAvailabilityQuantity };
                products.Save(product);
                var format = SaleFormat.Base(product);
                new NHSaleFormatRepository().Save(format);
                return new[] { product.Id, format.Id };
            });
        }

        [Fact]
        public void A_limit_set_is_consumed_through_the_sale_format_and_a_removed_limit_leaves_the_product_unavailable()
        {
            var ids = SaveRestrictedProduct("Paella", 3, false);

            Persist.InUnitOfWork(() =>
            {
                // The limit is set on the product id, but consumption goes through the format id:
                // 5 − 2 leaves 3.
                service.ModifyLimit(ids[0], 5m);
                service.Consume(ids[1], 2m);
                return 0;
            });
            Persist.InUnitOfWork(() =>
            {
                // The remaining quantity of 3 is read back, and the product still counts as
                // available.
                Assert.Equal(3m, service.GetAllAvailableByPos(1).Single(x => x.Id == ids[0]).Quantity);
                Assert.True(products.FindById(ids[0], 0).IsAvailable);
                service.RemoveLimit(ids[0]);
                return 0;
            });
            Persist.InUnitOfWork(() =>
            {
                // After RemoveLimit the product is listed as unavailable with a null quantity, and
                // the priced-product query agrees.
                Assert.Null(service.GetAllUnavailable().Single(x => x.Id == ids[0]).Quantity);
                Assert.False(products.FindById(ids[0], 0).IsAvailable);
                return 0;
            });
        }

        [Fact]
        public void Day_close_drops_only_the_quantities_of_products_set_to_reset()
        {
            var reset = SaveRestrictedProduct("Croquetas", 4, true)[0];
            var kept = SaveRestrictedProduct("Tarta", 5, false)[0];

            Persist.InUnitOfWork(() =>
            {
                // Both products get the same limit of 4, so the only difference between them is
                // the reset flag.
                service.ModifyLimit(reset, 4m);
                service.ModifyLimit(kept, 4m);
                // Only Croquetas is flagged for reset, so only it is expected among the
                // unavailable products after ClearLimits; Tarta keeps its quantity.
                service.ClearLimits();
                return 0;
            });

            Persist.InUnitOfWork(() =>
            {
                var unavailable = service.GetAllUnavailable().Select(x => x.Id).ToArray();
                Assert.Contains(reset, unavailable);
                Assert.DoesNotContain(kept, unavailable);
                return 0;
            });
        }
    }
}
