/*
 * Manages product lots. It adds, deletes and finds lots by id, deletes movements by source id and
 * MovementType, and gets or creates lots for a Product.
 */
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ILotRepository
    {
        void Delete(Lot lot);
        void Add(Lot lot);
        Lot FindById(int id);
        void DeleteMovementsFrom(int sourceId, MovementType type);
        /// <summary>
        /// Gets or creates a lot from a lot number string, while CreateAutomaticLotFor needs only
        /// the Product.
        /// </summary>
        Lot GetOrCreate(string lotNumber, Product product);
        Lot CreateAutomaticLotFor(Product product);
    }
}
