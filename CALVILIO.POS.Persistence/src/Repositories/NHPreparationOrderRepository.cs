/*
 * Delegates preparation order persistence to a logical-deletion repository and adds a raw SQL test
 * of whether any product still uses an order.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHPreparationOrderRepository : IPreparationOrderRepository
    {
        private readonly NHLogicalDeletionRepository<PreparationOrder> innerRepository = new NHLogicalDeletionRepository<PreparationOrder>();

        #region IRepository Preparation Members

        public void Save(PreparationOrder entity)
        {
            this.innerRepository.Save(entity);
        }

        public void Delete(PreparationOrder entity)
        {
            this.innerRepository.Delete(entity);
        }

        public PreparationOrder FindById(int id)
        {
            return this.innerRepository.FindById(id);
        }

        public IList<PreparationOrder> FindAll()
        {
            return innerRepository.FindAll();
        }

        /// <summary>
        /// Products with a DeletionDate are ignored, so an order referenced only by deleted
        /// products reports false. The EXISTS test wrapped in CASE yields a single BIT row, which
        /// UniqueResult reads as a bool.
        /// </summary>
        public bool IsUsedInProducts(int orderId)
        {
            var query = UnitOfWork.CurrentSession.CreateSQLQuery($@"
SELECT CASE WHEN EXISTS (
    SELECT Id
    FROM Product
    WHERE PreparationOrderId = :orderId AND DeletionDate IS NULl
)
THEN CAST(1 AS BIT)
ELSE CAST(0 AS BIT) END");

            query.SetParameter("orderId", orderId);

            return query.UniqueResult<bool>();
        }
        #endregion
    }
}
