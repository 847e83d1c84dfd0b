/*
 * Manages warehouses through an NHLogicalDeletionRepository and allows Delete only when CanDelete
 * passes. CanDelete runs several SQL counts against dependent tables. FindByPosAndSaleCenter works
 * out which warehouse serves a POS and sale center by asking the injected POS and sale center
 * repositories.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHWarehouseRepository : IWarehouseRepository
    {
        private readonly IPosRepository posRepository;
        private readonly ISaleCenterRepository saleCenterRepository;

        private readonly NHLogicalDeletionRepository<Domain.Warehouse.Warehouse> innerRepository
            = new NHLogicalDeletionRepository<Domain.Warehouse.Warehouse>();

        /// <summary>
        /// Both repositories are used only by FindByPosAndSaleCenter.
        /// </summary>
        public NHWarehouseRepository(IPosRepository posRepository, ISaleCenterRepository saleCenterRepository)
        {
            this.posRepository = posRepository;
            this.saleCenterRepository = saleCenterRepository;
        }

        #region IRepository<Domain.Warehouse.Warehouse> Members

        public void Save(Domain.Warehouse.Warehouse entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(Domain.Warehouse.Warehouse entity)
        {
            // A blocked warehouse raises a DomainException before the inner repository is touched.
            if (!CanDelete(entity.Id))
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_WAREHOUSE));
            innerRepository.Delete(entity);
        }

        public Domain.Warehouse.Warehouse FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<Domain.Warehouse.Warehouse> FindAll()
        {
            return innerRepository.FindAll();
        }

		#endregion

		public Domain.Warehouse.Warehouse FindByPosAndSaleCenter(int posId, int saleCenterId) {
			var pos = posRepository.FindById(posId);
			// The POS's own warehouse wins unless it is the Warehouse.Null placeholder; only then
			// is the sale center loaded and its warehouse returned.
			if (pos.Warehouse != Domain.Warehouse.Warehouse.Null)
				return pos.Warehouse;

			var saleCenter = saleCenterRepository.FindById(saleCenterId);
			return saleCenter.Warehouse;
		}

		public bool CanDelete(int warehouseId) {
            // Short-circuit && runs the counts in order and stops at the first blocker.
            // IsUniqueWarehouse keeps the last live warehouse: when only one live warehouse exists
            // its count is 1 and deletion is refused.
            return !HasAnySaleCenter(warehouseId) && !HasAnyPos(warehouseId) && !HasAnyMovement(warehouseId) && !IsUniqueWarehouse()
				&& !HasAnyIncomingDeliveryNote(warehouseId) && !HasAnyPurchaseOrder(warehouseId);
        }

        public IEnumerable<Domain.Warehouse.Warehouse> FindByIds(int[] ids) {
            // Ids with no live warehouse are left out, so the result may be shorter than ids.
            return UnitOfWork.CurrentSession.QueryOver<Domain.Warehouse.Warehouse>()
                    .And(Restrictions.In("Id", ids))
                    .And(Restrictions.IsNull("DeletionDate"))
                    .List()
                    .ToArray();
        }

        private bool IsUniqueWarehouse() {
            // Counts every live warehouse, not just this one, so the check is the same whatever
            // warehouse is passed.
            return UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from Warehouse where DeletionDate is null").UniqueResult<int>() == 1;
        }

        private bool HasAnyPos(int warehouseId) {
            // Only live POS and sale center rows block deletion, while the movement, delivery note
            // and purchase order counts below include every row, with no DeletionDate filter.
            return UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from Pos where WarehouseId = :warehouseId and DeletionDate is null").SetParameter("warehouseId", warehouseId).UniqueResult<int>() > 0;
        }

        private bool HasAnySaleCenter(int warehouseId) {
            return UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from SaleCenter where WarehouseId = :warehouseId and DeletionDate is null").SetParameter("warehouseId", warehouseId).UniqueResult<int>() > 0;
        }

        private bool HasAnyMovement(int warehouseId) {
            return UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from Movement where WarehouseId = :warehouseId").SetParameter("warehouseId", warehouseId).UniqueResult<int>() > 0;
        }

        private bool HasAnyIncomingDeliveryNote(int warehouseId) {
            return UnitOfWork.CurrentSession.CreateSQLQuery("SELECT COUNT(Id) FROM IncomingDeliveryNote WHERE WarehouseId = :warehouseId").SetParameter("warehouseId", warehouseId).UniqueResult<int>() > 0;
        }

        private bool HasAnyPurchaseOrder(int warehouseId) {
            return UnitOfWork.CurrentSession.CreateSQLQuery("SELECT COUNT(Id) FROM PurchaseOrder WHERE WarehouseId = :warehouseId").SetParameter("warehouseId", warehouseId).UniqueResult<int>() > 0;
        }
    }
}
