/*
 * Round-trips catalogue data through the persistence repositories on the shared test database.
 * Each test saves inside one Persist.InUnitOfWork call and returns the new ids from it. The
 * asserts then run in a separate unit of work that looks rows up by those ids. The ids are used
 * because other tests in the same collection write into the same tables.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// Saves a family, a product and its sale format through CALVILIO.POS.Persistence's repositories (NHVatRepository,
    /// NHFamilyRepository, NHProductRepository, NHSaleFormatRepository) and the family's display order
    /// (NHDisplayOrderDAO), and reads them back there.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class CatalogueTests
    {
        [Fact]
        public void A_product_with_its_family_vat_and_sale_format_is_saved_and_read_back()
        {
            // The repositories are built outside the units of work and reused in both of them.
            var products = new NHProductRepository(new QueryProvider());
            var formats = new NHSaleFormatRepository();
            var displayOrder = new NHDisplayOrderDAO();
            var ids = Persist.InUnitOfWork(() =>
            {
                // The caller passes in VAT ids, and every test in this collection uses a different
                // one (1, 10 and 6 here; other values elsewhere), so SaveNew never repeats an id
                // that another test has already saved.
                var vat = new Vat(1, "IVA 10", 0.10m, 0m);
                new NHVatRepository().SaveNew(vat);
                var family = new Family("Bebidas");
                new NHFamilyRepository().Save(family);
                var product = new Product("Agua") { Family = family, Vat = vat };
                products.Save(product);
                // Base gives the product's base format, which is checked at read time through
                // IsBase and FindBaseByProduct.
                var format = SaleFormat.Base(product);
                formats.Save(format);
                // The display order is keyed by the family id, so the family and product must be
                // saved first for their ids to be set.
                displayOrder.SetFamilyItems(family.Id, new[] { new DisplayOrderDTO("Product", product.Id, 1) });
                // The order is product, format, family, and the reads below index the array as
                // ids[0], ids[1], ids[2].
                return new[] { product.Id, format.Id, family.Id };
            });

            Persist.InUnitOfWork(() =>
            {
                // The family is reached through the saved product's Family reference and then
                // loaded again through the family repository.
                Assert.Equal("Bebidas", new NHFamilyRepository().FindById(products.FindById(ids[0]).Family.Id).Name);
                var format = formats.FindAll().Single(x => x.Id == ids[1]);
                Assert.True(format.IsBase);
                Assert.Equal("Agua", format.Product.Name);
                Assert.Equal("Bebidas", format.Product.Family.Name);
                Assert.Equal(0.10m, format.Product.Vat.VatRate);
                // FindBaseByProduct must return exactly one format for the product, the same one
                // that FindAll gave.
                Assert.Equal(format, formats.FindBaseByProduct(ids[0]).Single());
                // The single item read back for the family must equal, field by field, the DTO
                // that SetFamilyItems stored.
                Assert.Equal(new DisplayOrderDTO("Product", ids[0], 1), displayOrder.GetFamilyItems(ids[2]).Single());
                return 0;
            });
        }

        /// <summary>NHSaleFormatRepository.FindByDigitalMenu: a menu saleable as main in a category that the digital menu does not show.</summary>
        [Fact]
        public void A_digital_menu_leaves_out_the_menus_of_other_categories()
        {
            var ids = Persist.InUnitOfWork(() =>
            {
                var vat = new Vat(10, "IVA 5", 0.05m, 0m);
                new NHVatRepository().SaveNew(vat);
                var category = new Category("Menús");
                new NHCategoryRepository().Save(category);
                var menu = new Menu("Menú del día") { Vat = vat };
                using (DomainEvents.Mute())
                    menu.SetCategories(new[] { category });
                new NHProductRepository(new QueryProvider()).Save(menu);
                var format = SaleFormat.Base(menu);
                new NHSaleFormatRepository().Save(format);
                var digitalMenu = new DigitalMenu();
                // The digital menu's price list is saved through its repository before the digital
                // menu itself, which the session saves directly.
                new NHPriceListRepository().Save(digitalMenu.PriceList);
                UnitOfWork.CurrentSession.Save(digitalMenu);
                return new[] { digitalMenu.Id, format.Id };
            });

            // The lookup runs in its own unit of work, with the digital menu loaded again by id.
            var formats = Persist.InUnitOfWork(() =>
                new NHSaleFormatRepository().FindByDigitalMenu(UnitOfWork.CurrentSession.Get<DigitalMenu>(ids[0])).Select(x => x.Id).ToArray());
            // The menu's base format must be missing from the result, since its only category is
            // one the new digital menu does not show.
            Assert.DoesNotContain(ids[1], formats);
        }

        /// <summary>The priced-product queries: a format that a live coupon setting consumes asks for a coupon code.</summary>
        [Fact]
        public void A_sale_format_consumed_by_a_coupon_setting_requires_a_coupon_code()
        {
            var products = new NHProductRepository(new QueryProvider());
            var ids = Persist.InUnitOfWork(() =>
            {
                var vat = new Vat(6, "IVA 4", 0.04m, 0m);
                new NHVatRepository().SaveNew(vat);
                // Two products are saved with base formats, and a coupon setting consumes only the
                // first one's format, so the second acts as the control case.
                var consumed = new Product("Menú regalo") { Vat = vat };
                var other = new Product("Pan") { Vat = vat };
                products.Save(consumed);
                products.Save(other);
                var format = SaleFormat.Base(consumed);
                new NHSaleFormatRepository().Save(format);
                new NHSaleFormatRepository().Save(SaleFormat.Base(other));
                var template = new CouponPrintTemplate { Name = "Vale" };
                new NHCouponPrintTemplateRepository().Save(template);
                // The print template is saved first because the coupon setting refers to it.
                new NHCouponSettingsRepository().Save(new CouponSettings("Regalo", template, consumedBy: format));
                return new[] { consumed.Id, other.Id };
            });

            Persist.InUnitOfWork(() =>
            {
                // Only the product whose format is consumed reports RequiresCouponCode; the other
                // is read the same way and reports false.
                Assert.True(products.FindById(ids[0], 0).RequiresCouponCode);
                Assert.False(products.FindById(ids[1], 0).RequiresCouponCode);
                return 0;
            });
        }
    }
}
