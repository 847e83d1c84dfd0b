/*
 * Persists regular supplier records, each linking a product to a supplier. Save, delete and plain
 * lookups delegate to an NHRepository, while the product and supplier queries use LINQ on the
 * current unit-of-work session.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHRegularSupplierRepository:IRegularSupplierRepository
    {
        private readonly NHRepository<RegularSupplier> inner = new NHRepository<RegularSupplier>();

        public void Save(RegularSupplier entity)
        {
            inner.Save(entity);
        }

        public void Delete(RegularSupplier entity)
        {
            inner.Delete(entity);
        }

        public RegularSupplier FindById(int id)
        {
            return inner.Get(id);
        }

        public IList<RegularSupplier> FindAll()
        {
            return inner.FindAll();
        }

        public RegularSupplier FindBy(int productId, int supplierId)
        {
            // SingleOrDefault returns null when the product has no record for this supplier and
            // throws if the pair occurs more than once.
            return UnitOfWork.CurrentSession
                .Query<RegularSupplier>()
                .SingleOrDefault(x => x.Product.Id == productId && x.Supplier.Id == supplierId);
        }

        public RegularSupplier[] FindByProductId(int productId)
        {
            // Returns an empty array rather than null when nothing matches.
            return UnitOfWork.CurrentSession
                .Query<RegularSupplier>()
                .Where(x => x.Product.Id == productId)
                .ToArray();
        }

        public RegularSupplier[] FindBySupplierId(int supplierId)
        {
            return UnitOfWork.CurrentSession
                .Query<RegularSupplier>()
                .Where(x => x.Supplier.Id == supplierId)
                .ToArray();
        }
    }
}
