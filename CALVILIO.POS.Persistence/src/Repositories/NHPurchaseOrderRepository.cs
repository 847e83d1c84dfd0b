/*
 * Loads, saves and queries purchase orders through the current unit-of-work session, mixing
 * NHibernate Get, LINQ, Criteria and QueryOver. GetForReadOnly, and GetForModification through it,
 * throw a localized DomainException when the order is missing, while FindById and the Find*
 * queries return null or empty results instead. Deletion is refused once any line has a delivered
 * quantity. Queries that can return an order more than once apply DistinctRootEntity so each order
 * appears only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHPurchaseOrderRepository : IPurchaseOrderRepository
	{
	    public void Save(PurchaseOrder entity)
		{
			UnitOfWork.CurrentSession.Save(entity);
		}

		public void Delete(PurchaseOrder entity)
		{
			// Any line with a nonzero delivered quantity blocks deletion. For example, lines
			// delivered 0 and 3 throw, while all zeros let the session delete the order.
			if (entity.Lines.Any(x => x.DeliveredQuantityInPurchaseUnit != 0))
				throw new DomainException(Localize.Text(Res.Msg.MSG_PARTIAL_DELIVERED_PURCHASE_ORDER_CANNOT_BE_DELETED));

			UnitOfWork.CurrentSession.Delete(entity);
		}

		public PurchaseOrder FindById(int id)
		{
			// Session.Get returns null for an unknown id, whereas GetForReadOnly throws.
			return UnitOfWork.CurrentSession.Get<PurchaseOrder>(id);
		}

		public PurchaseOrder GetForModification(int id)
		{
			PurchaseOrder purchaseOrder = GetForReadOnly(id);
			// LockMode.Upgrade takes a pessimistic row lock that lasts until the transaction ends,
			// so concurrent modifiers wait. The order must exist, because GetForReadOnly throws
			// before the lock is attempted.
			UnitOfWork.CurrentSession.Lock(purchaseOrder, LockMode.Upgrade);

			return purchaseOrder;
		}

		public PurchaseOrder GetForReadOnly(int id)
		{
			var purchaseOrder = UnitOfWork
				.CurrentSession
				.Get<PurchaseOrder>(id);

			if (purchaseOrder == null)
			{
				throw new DomainException(Localize.Text(Res.Msg.MSG_PURCHASE_ORDER_NOT_FOUND));
			}

			return purchaseOrder;
		}

		public IList<PurchaseOrder> FindAll()
		{
			return UnitOfWork
				.CurrentSession
				.CreateCriteria(typeof (PurchaseOrder))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<PurchaseOrder>();
		}

		public PurchaseOrder FindBySerialNumber(string serie, int number)
		{
			// SingleOrDefault returns null when nothing matches and throws if more than one order
			// shares the serie name and number.
			return UnitOfWork
				.CurrentSession
				.Query<PurchaseOrder>()
				.Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
				.SingleOrDefault();
		}

		public PurchaseOrder FindByLineId(int lineId)
		{
			return UnitOfWork
				.CurrentSession
				.Query<PurchaseOrder>()
				.SingleOrDefault(x => x.Lines.Any(line => line.Id == lineId));
		}

	    public IEnumerable<PurchaseOrder> FindUndeliveredOrdersBy(Maybe<SupplierDetails> supplier, Maybe<Warehouse> warehouse)
	    {
            var query = UnitOfWork
                    .CurrentSession
                    .Query<PurchaseOrder>()
                    .Where(x => x.Status != PurchaseOrderStatus.Delivered);

	        // Each Apply lambda reassigns the captured query. A given supplier or warehouse
	        // therefore narrows the same not-delivered query before ToList runs it once.
	        supplier.Apply(sup =>
	        {
                query = query
                    .Where(q => q.Supplier.Id == sup.Id);
	        });

            warehouse.Apply(war =>
            {
                query = query
                    .Where(q => q.Warehouse.Id == war.Id);
            });

            return query.ToList();
	    }

        public IEnumerable<PurchaseOrder> FindByDate(DateTime date, int[] workplaceIds, bool includeProcessed)
        {
            var criteria = DetachedCriteria
                .For<PurchaseOrder>()
                .Add(Restrictions.Eq("OrderDate", date))
                .SetResultTransformer(Transformers.DistinctRootEntity);

            // OrderDate is matched by exact equality with date. Unless includeProcessed is set,
            // only orders with no ProcessedDate remain.
            if (!includeProcessed)
            {
                criteria.Add(Restrictions.IsNull("ProcessedDate"));
            }

            // A null workplaceIds skips warehouse filtering. Otherwise an order is kept when its
            // warehouse is valid for all POS groups, or when one of its POS groups has a workplace
            // in workplaceIds. The left joins keep warehouses without groups eligible through the
            // first test. The distinct transformer collapses the duplicate rows the joins produce,
            // for example when two matching groups yield the same order twice.
            if (workplaceIds != null)
            {
                criteria
                    .CreateCriteria("Warehouse", "warehouse")
                    .CreateCriteria("ValidPosGroups", JoinType.LeftOuterJoin)
                    .CreateCriteria("Workplace", "workplace", JoinType.LeftOuterJoin)
                    .Add(Restrictions.Or(
                            Restrictions.Eq("warehouse.ValidForAllPosGroups", true), 
                            Restrictions.In("workplace.Id", workplaceIds))
                        );
            }

            var hql = criteria
                .GetExecutableCriteria(UnitOfWork.CurrentSession)
                .SetMinTimeout(300)
                .List<PurchaseOrder>();

            return hql.ToList();
        }

		public IEnumerable<PurchaseOrder> FindBySupplierReference(int supplierId, string supplierReference)
		{
			// Check.Require guards the preconditions of a positive supplier id and a non-empty
			// reference before any query runs.
			Check.Require(supplierId > 0, "El ID de proveedor debe ser mayor que 0");
			Check.Require(!String.IsNullOrEmpty(supplierReference), "La referencia del proveedor no puede ser nula o vacía");

			var query = UnitOfWork
				.CurrentSession
				.QueryOver<PurchaseOrder>()
				.Where(x => x.Supplier.Id == supplierId && x.SupplierDocumentNumber == supplierReference)
				.TransformUsing(Transformers.DistinctRootEntity);

			return query.List().ToList();
		}

        public IEnumerable<PurchaseOrder> FindByIds(int[] ids)
        {
            return UnitOfWork.CurrentSession.CreateCriteria<PurchaseOrder>()
                .Add(Restrictions.In("Id", ids))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<PurchaseOrder>();
        }
	}
}
