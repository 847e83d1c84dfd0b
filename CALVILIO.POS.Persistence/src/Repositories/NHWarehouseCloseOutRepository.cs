/*
 * Guards warehouse close-outs and the documents dated before them. Each warehouse's latest
 * close-out date comes from GetLastCloseOutDate. Save requires a new close-out to be later than
 * that date, Delete allows only the latest close-out, and the AssertWarehouseIsNotClosed overloads
 * reject inventories, incoming delivery notes and stock changes dated on or before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Persistence.Repositories {

    public class NHWarehouseCloseOutRepository : IWarehouseCloseOutRepository {

		#region IRepository<WarehouseCloseOut> Members

        public void Save(WarehouseCloseOut entity) {
            // With a last close-out on day D, a new close-out dated D is rejected and one dated
            // D+1 is saved; with no close-outs, the fixed early default date lets any later date
            // through.
            if (GetLastCloseOutDate(entity.Warehouse.Id).Date >= entity.Date)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SAVE_WAREHOUSE_CLOSEOUT));
            UnitOfWork.CurrentSession.Save(entity);
        }

        public void Delete(WarehouseCloseOut entity) {
            if (!IsLastCloseOut(entity))
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_WAREHOUSE_CLOSEOUT));
            UnitOfWork.CurrentSession.Delete(entity);
        }

        public WarehouseCloseOut FindById(int id) {
            return UnitOfWork.CurrentSession.Get<WarehouseCloseOut>(id);
        }

        public IList<WarehouseCloseOut> FindAll() {
            return UnitOfWork.CurrentSession.CreateCriteria(typeof(WarehouseCloseOut)).SetResultTransformer(Transformers.DistinctRootEntity).List<WarehouseCloseOut>();
        }
		#endregion

        public WarehouseCloseDate GetLastCloseOutDate(int warehouseId) {
            // Constructor to alias the result
            var info
                = typeof(WarehouseCloseDate).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

            // Because we need to see all and not only what we have at closeOut.
            // For this we use createSQLQuery to be able to left outer join to match all the warehouses
            return
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	top 1 w.Id as WarehouseId, 
	w.Name as WarehouseName, 
	coalesce(wc.Date, cast('19000101' as datetime)) as [Date] 
from 
	Warehouse w left outer join WarehouseCloseOut wc on w.Id = wc.WarehouseId where w.Id = :warehouseId 
order by 
	wc.Date desc
")
                    .SetParameter("warehouseId", warehouseId)
                    .SetResultTransformer(Transformers.AliasToBeanConstructor(info))
                    .UniqueResult<WarehouseCloseDate>();
		}

		private bool IsLastCloseOut(WarehouseCloseOut warehouseCloseOut) {
            // A warehouse with no close-outs gives null here and so false.
            var lastId = UnitOfWork.CurrentSession
                .CreateSQLQuery("select top 1 Id from WarehouseCloseOut w where w.WarehouseId = :warehouseId order by w.Date desc")
                .SetParameter("warehouseId", warehouseCloseOut.Warehouse.Id)
                .UniqueResult<int?>();
            return lastId.HasValue && lastId.Value == warehouseCloseOut.Id;
		}

		#region IWarehouseCloseOutRepository Members

        public void AssertWarehouseIsNotClosed(Inventory inventory) {
            // A null result, for an unknown warehouse, skips the check; otherwise an inventory
            // dated on or before the last close-out is rejected.
            var lastCloseOut = GetLastCloseOutDate(inventory.Warehouse.Id);
            if (lastCloseOut != null && lastCloseOut.Date >= inventory.Date)
                throw new DomainException(Localize.Text(Res.Msg.MSG_EDIT_INVENTORY_BEFORE_WAREHOUSE_CLOSEOUT, inventory.Date, inventory.Warehouse.Name));
        }

		public void AssertWarehouseIsNotClosed(IncomingDeliveryNote note) {
			var lastCloseOut = GetLastCloseOutDate(note.Warehouse.Id);
			if (lastCloseOut != null && lastCloseOut.Date >= note.Date)
				throw new DomainException(Localize.Text(Res.Msg.MSG_EDIT_INCOMING_DELIVERY_NOTE_BEFORE_WAREHOUSE_CLOSEOUT, note.Date, note.Warehouse.Name));
	    }

		public void AssertWarehouseIsNotClosed(StockChange stockChange) {
			// A transfer is checked against the warehouse it leaves, and any other stock change
			// against the warehouse it enters.
			var warehouse = stockChange.Type == StockChangeType.Transfer ? stockChange.TransferDetails.FromWarehouse : stockChange.ToWarehouse;
			var lastCloseOutDate = GetLastCloseOutDate(warehouse.Id);
			if (lastCloseOutDate != null && lastCloseOutDate.Date >= stockChange.Date)
				throw new DomainException(Localize.Text(Res.Msg.MSG_EDIT_STOCK_CHANGE_BEFORE_WAREHOUSE_CLOSEOUT, stockChange.Type.GetDescription(), stockChange.Date, stockChange.ToWarehouse.Name));
			// A received transfer is also checked at the receiving warehouse, comparing that
			// warehouse's last close-out with the reception date instead of the change date.
			if (stockChange.TransferDetails.State == TransferState.Received) {
				var lastCloseOutDateToWarehouse =
					GetLastCloseOutDate(stockChange.ToWarehouse.Id);

				if (lastCloseOutDateToWarehouse != null && lastCloseOutDateToWarehouse.Date >= stockChange.TransferDetails.ReceptionDate)
					throw new DomainException(Localize.Text(Res.Msg.MSG_EDIT_STOCK_CHANGE_BEFORE_WAREHOUSE_CLOSEOUT, stockChange.Type.GetDescription(), stockChange.TransferDetails.ReceptionDate, stockChange.ToWarehouse.Name));
			}
		}

		#endregion
	}
}
