using System.Linq;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// Saves and reads back a family, a product and its sale format through NHRepository, which the
    /// repositories of 020 (NHFamilyRepository, NHSaleFormatRepository, ...) hand their work on to
    /// (020's own classes are not in the build yet).
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class CatalogueTests
    {
        [Fact]
        public void A_product_with_its_family_vat_and_sale_format_is_saved_and_read_back()
        {
            var formatId = Persist.InUnitOfWork(() =>
            {
                var vat = new Vat(1, "IVA 10", 0.10m, 0m);
                new NHRepository<Vat>().Save(vat);
                var family = new Family("Bebidas");
                new NHRepository<Family>().Save(family);
                var product = new Product("Agua") { Family = family, Vat = vat };
                new NHRepository<ProductBase>().Save(product);
                var format = SaleFormat.Base(product);
                new NHRepository<SaleFormat>().Save(format);
                return format.Id;
            });

            Persist.InUnitOfWork(() =>
            {
                // The criteria of NHSaleFormatRepository.FindAll, as written there.
                var formats = new NHRepository<SaleFormat>().FindByCriteria(DetachedCriteria.For<SaleFormat>()
                    .Add(Restrictions.IsNull("DeletionDate"))
                    .Fetch(SelectMode.Fetch, "Product")
                    .Fetch(SelectMode.Fetch, "Product.Categories")
                    .Fetch(SelectMode.Fetch, "Product.Family")
                    .SetResultTransformer(Transformers.DistinctRootEntity));
                var format = formats.Single(x => x.Id == formatId);
                Assert.True(format.IsBase);
                Assert.Equal("Agua", format.Product.Name);
                Assert.Equal("Bebidas", format.Product.Family.Name);
                Assert.Equal(0.10m, format.Product.Vat.VatRate);
                return 0;
            });
        }
    }
}
