/*
 * Adds SaveNew and UpdateExisting to the generic VAT repository, separating inserts from updates
 * beside the inherited Save.
 */
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IVatRepository : IRepository<Vat>
    {
        void SaveNew(Vat vat);
        void UpdateExisting(Vat vat);
    }
}
