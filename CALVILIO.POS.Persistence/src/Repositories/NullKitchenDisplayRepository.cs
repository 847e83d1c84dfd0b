/*
 * Kitchen display repository that stores nothing: writes are ignored and reads find nothing.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Kitchen.Displays;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NullKitchenDisplayRepository : IKitchenDisplayRepository
    {
        #region IRepository<KitchenDisplay, int> Members

        public void Save(KitchenDisplay entity)
        {
        }

        public void Delete(KitchenDisplay entity)
        {
        }

        /// <summary>
        /// Always null, whatever the id.
        /// </summary>
        public KitchenDisplay FindById(int id)
        {
            return null;
        }

        public IList<KitchenDisplay> FindAll()
        {
            // An empty array exposed as IList, so any attempt to add to the result throws
            // NotSupportedException.
            return new KitchenDisplay[] { };
        }

        #endregion
    }
}
