/*
 * Persists purchase invoices through an inner NHibernate repository and adds searches by serial
 * number, date and supplier reference on the current unit-of-work session. Deletion is refused for
 * accounted invoices. Otherwise the invoice is marked through Deleted() before the inner delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHPurchaseInvoiceRepository : IPurchaseInvoiceRepository
	{
		private readonly NHRepository<PurchaseInvoice> inner = new NHRepository<PurchaseInvoice>();

		public void Save(PurchaseInvoice entity)
		{
			inner.Save(entity);
		}

		public void Delete(PurchaseInvoice entity)
		{
			// An accounted invoice throws DomainException with a localized message, and nothing is
			// changed.
			if (entity.Accounted)
			{
				throw new DomainException(Localize.Text(Res.Msg.MSG_ACCOUNTED_PURCHASE_INVOICE_CANNOT_BE_DELETED));
			}

			entity.Deleted();
			inner.Delete(entity);
		}

		public PurchaseInvoice FindById(int id)
		{
			return inner.Get(id);
		}

		public IList<PurchaseInvoice> FindAll()
		{
			return inner.FindAll();
		}

		public PurchaseInvoice FindBySerialNumber(string serie, int number)
		{
			// SingleOrDefault returns null when no invoice has this serie and number, and throws
			// if two do.
			return UnitOfWork.CurrentSession.Query<PurchaseInvoice>()
				.Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
				.SingleOrDefault();
		}

		public IEnumerable<PurchaseInvoice> FindByDate(DateTime date, int[] workplaceIds, bool includeProcessed)
		{
			// A null workplaceIds means no workplace filter. When includeProcessed is false, only
			// invoices with a null ProcessedDate are returned; when it is true, every invoice of
			// that date is returned.
			if (workplaceIds == null)
			{
				var query = UnitOfWork.CurrentSession.CreateQuery(@"
				select pi from PurchaseInvoice as pi
				where pi.Date = :date and (:includeProcessed = 1 or pi.ProcessedDate is null)")
					.SetParameter("date", date)
					.SetParameter("includeProcessed", includeProcessed)
					.SetMinTimeout(300);

				return query.List<PurchaseInvoice>().ToList();
			}
			else
			{
				// An invoice qualifies when any of its delivery notes goes to a warehouse valid
				// for all POS groups, or to one with a POS group whose workplace is in
				// workplaceIds. Using exists keeps each invoice once, however many notes match.
				var query = UnitOfWork.CurrentSession.CreateQuery(@"
				select pi from PurchaseInvoice as pi
				where pi.Date = :date and (:includeProcessed = 1 or pi.ProcessedDate is null) and exists(
					select 1
					from 
						pi.DeliveryNotes as note 
						join note.Warehouse as warehouse 
						left join warehouse.ValidPosGroups as group
					where 
						warehouse.ValidForAllPosGroups = true or group.Workplace.Id in (:workplaceIds)
				)")
					.SetParameter("date", date)
					.SetParameter("includeProcessed", includeProcessed)
					.SetParameterList("workplaceIds", workplaceIds)
					.SetMinTimeout(300);

				return query.List<PurchaseInvoice>().ToList();
			}
		}

		public IEnumerable<PurchaseInvoice> FindBySupplierReference(int supplierId, string supplierReference)
		{
			// Preconditions: supplierId must be positive and supplierReference non-empty,
			// otherwise Check.Require rejects the call before any query runs.
			Check.Require(supplierId > 0, "El ID de proveedor debe ser mayor que 0");
			Check.Require(!string.IsNullOrEmpty(supplierReference), "La referencia del proveedor no puede ser nula o vacía");

			return UnitOfWork.CurrentSession
				.QueryOver<PurchaseInvoice>()
				.Where(x => x.Supplier.Id == supplierId && x.SupplierDocumentNumber == supplierReference)
				.TransformUsing(Transformers.DistinctRootEntity)
				.List<PurchaseInvoice>()
				.ToList();
		}
	}
}
