/*
 * A lot repository that does nothing. Adds and deletes are ignored, and every lookup or creation
 * returns Lot.Null, so callers can run lot logic without any lot storage.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NullLotRepository : ILotRepository
    {
        #region ILotRepository Members

        public void DeleteMovementsFrom(int sourceId, MovementType type)
        {
        }

        public void Delete(Lot lot)
        {
        }

        #endregion

        #region IRepository<Lot> Members

        public void Add(Lot lot)
        {
        }

        public Lot FindById(int id)
        {
            return Lot.Null;
        }

        /// <summary>
        /// Returns Lot.Null even for products with lot control, unlike NHLotRepository.
        /// </summary>
        public Lot GetOrCreate(string lotNumber, Product product)
        {
            return Lot.Null;
        }

        public Lot CreateAutomaticLotFor(Product product)
        {
            return Lot.Null;
        }

        #endregion
    }
}
