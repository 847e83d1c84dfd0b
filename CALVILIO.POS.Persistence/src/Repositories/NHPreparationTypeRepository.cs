/*
 * Delegates preparation type persistence to a logical-deletion repository and adds a raw SQL test
 * of whether any product still refers to a type.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHPreparationTypeRepository : IPreparationTypeRepository
    {
        private readonly NHLogicalDeletionRepository<PreparationType> innerRepository = new NHLogicalDeletionRepository<PreparationType>();

        #region IRepository PreparationType Members

        public void Save(PreparationType entity)
        {
            this.innerRepository.Save(entity);
        }

        public void Delete(PreparationType entity)
        {
            this.innerRepository.Delete(entity);
        }

        public PreparationType FindById(int id)
        {
            return this.innerRepository.FindById(id);
        }

        public IList<PreparationType> FindAll()
        {
            return innerRepository.FindAll();
        }

        /// <summary>
        /// Only products without a DeletionDate count, so a type used only by deleted products
        /// gives false. The CASE around EXISTS returns one BIT value, read back by UniqueResult as
        /// a bool.
        /// </summary>
        public bool IsUsedInProducts(int typeId)
        {
            var query = UnitOfWork.CurrentSession.CreateSQLQuery($@"
SELECT CASE WHEN EXISTS (
    SELECT Id
    FROM Product
    WHERE PreparationTypeId = :typeId AND DeletionDate IS NULl
)
THEN CAST(1 AS BIT)
ELSE CAST(0 AS BIT) END");

            query.SetParameter("typeId", typeId);

            return query.UniqueResult<bool>();
        }
        #endregion
    }
}
