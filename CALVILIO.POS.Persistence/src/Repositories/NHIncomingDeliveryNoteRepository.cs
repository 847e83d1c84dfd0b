using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Transform;

using CALVILIO.POS.Domain.Warehouse;

using CALVILIO.Common.DBC;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary>
	/// Repositorio de IncomingDeliveryNote
	/// </summary>
	public class NHIncomingDeliveryNoteRepository : IIncomingDeliveryNoteRepository
	{
		/// <summary>
		/// Realiza el alta o modificación de la entidad en el repositorio
		/// </summary>
		/// <param name="entity">La entidad que se va a persistir</param>
		public void Save(IncomingDeliveryNote entity)
		{
			UnitOfWork.CurrentSession.Save(entity);
		}

		public void Delete(IncomingDeliveryNote entity)
		{
			UnitOfWork.CurrentSession.Delete(entity);
		}

		/// <summary>
		/// Recupera una entidad a partir de su identidad
		/// </summary>
		/// <param name="id">Identidad de la entidad que se desea recuperar</param>
		/// <returns>La entidad cuyo identificador que coincide con el identificador pasado como parámetro, o
		/// null si no se encuentra ningún elemento con ese identificador</returns>
		public IncomingDeliveryNote FindById(int id)
		{
			return UnitOfWork.CurrentSession.Get<IncomingDeliveryNote>(id);
		}

		/// <summary>
		/// Recupera una entidad aplicando un lock de escritura
		/// </summary>
		/// <param name="id">Identidad de la entidad que se desea recuperar</param>
		/// <returns>La entidad cuyo identificador que coincide con el identificador pasado como parámetro</returns>
		public IncomingDeliveryNote GetForModification(int id)
		{
			// Throws through GetForReadOnly when the id is missing; the lock is only taken on an
			// entity that exists.
			var incomingDeliveryNote = GetForReadOnly(id);

			// Locking after the load forces a SELECT ... FOR UPDATE-style upgrade, so other
			// writers block until commit.
			UnitOfWork.CurrentSession.Lock(incomingDeliveryNote, LockMode.Upgrade);

			return incomingDeliveryNote;
		}

		/// <summary>
		/// Recupera una entidad en modo de solo-lectura
		/// </summary>
		/// <param name="id">Identidad de la entidad que se desea recuperar</param>
		/// <returns>La entidad cuyo identificador que coincide con el identificador pasado como parámetro</returns>
		public IncomingDeliveryNote GetForReadOnly(int id)
		{
			// Unlike FindById, a missing id raises a localized DomainException instead of
			// returning null.
			var result = UnitOfWork.CurrentSession.Get<IncomingDeliveryNote>(id);

			if (result == null)
			{
				throw new DomainException(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_NOT_FOUND));
			}

			return result;
		}

		/// <summary>
		/// Recupera un albarán a partir de su serie y número
		/// </summary>
		/// <param name="serie">Serie del albarán a recuperar</param>
		/// <param name="number">Número del albarán a recuperar</param>
		/// <returns>El albarán con ese número y serie, o null si no existe</returns>
		public IncomingDeliveryNote FindBySerialNumber(string serie, int number)
		{
			// Serie plus number are treated as unique: SingleOrDefault throws if two notes share
			// them and returns null if none match.
			return
				UnitOfWork.CurrentSession.Query<IncomingDeliveryNote>()
					.Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
					.SingleOrDefault();
		}

		/// <summary>
		/// Obtiene todos los elementos del repositorio
		/// </summary>
		public IList<IncomingDeliveryNote> FindAll()
		{
			return UnitOfWork.CurrentSession.CreateCriteria(typeof(IncomingDeliveryNote))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<IncomingDeliveryNote>();
		}

		/// <summary>
		/// Recupera todos los albaranes de entrada con un identificador contenido en la colección de identificadores pasada como parámetro
		/// </summary>
		/// <param name="ids">Colección que contiene los identificadores de los albaranes de entrada a recuperar</param>
		/// <returns>La colección de albaranes de entrada cuyo identificador coincide con alguno de los contenidos en la
		/// colección pedida. Si no encuentra ningún elemento con los identificadores pasados como parámetros, se devuelve una
		/// colección vacía</returns>
		public IEnumerable<IncomingDeliveryNote> FindByIds(int[] ids)
		{
			// An empty id array gives an empty IN list; DistinctRootEntity removes duplicate roots
			// caused by joined collections.
			return UnitOfWork.CurrentSession
				.CreateCriteria<IncomingDeliveryNote>()
				.Add(Restrictions.In("Id", ids))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<IncomingDeliveryNote>();
		}

		/// <summary>
		/// Recupera los albaranes de entrada de un día en concreto, y que pertenezcan a un conjunto de tiendas
		/// recibidos como parámetro
		/// </summary>
		/// <param name="date">Día del que se desean recuperar los albaranes de entrada</param>
		///<param name="workplaceIds">Identificadores de las tiendas por las que se van a filtrar los albaranes de entrada a recuperar</param>
		///<param name="includeProcessed">True or false si se quieren ver los albaranes procesados o no.</param>
		/// <returns>Una colección con los albaranes de entrada que cumplen con los criterios
		/// indicados, o una colección vacía si no se encuentra ningún registro con las características indicadas</returns>
		public IEnumerable<IncomingDeliveryNote> FindByDate(DateTime date, int[] workplaceIds, bool includeProcessed)
		{
			// Date is compared by equality, so the stored value must match the passed DateTime
			// exactly, time part included.
			var incomingDeliveryNoteCriteria =
				DetachedCriteria
				.For<IncomingDeliveryNote>()
				.Add(Restrictions.Eq("Date", date))
				.SetResultTransformer(Transformers.DistinctRootEntity);

			// Unprocessed notes are those with no ProcessedDate.
			if (!includeProcessed)
			{
				incomingDeliveryNoteCriteria.Add(Restrictions.IsNull("ProcessedDate"));
			}

			// A null array means no workplace filter. A warehouse valid for all POS groups matches
			// any workplace; otherwise one of its groups' workplaces must be in the list. The left
			// joins keep warehouses that have no groups.
			if (workplaceIds != null)
			{
				incomingDeliveryNoteCriteria
					.CreateCriteria("Warehouse", "warehouse")
					.CreateCriteria("warehouse.ValidPosGroups", "group", JoinType.LeftOuterJoin)
					.CreateCriteria("group.Workplace", "workplace", JoinType.LeftOuterJoin)
					.Add(Restrictions.Or(Restrictions.Eq("warehouse.ValidForAllPosGroups", true),
										Restrictions.In("workplace.Id", workplaceIds)));
			}

			// Sets a minimum command timeout of 300 for this query, since the joins can be slow
			// over many notes.
			return incomingDeliveryNoteCriteria
					.GetExecutableCriteria(UnitOfWork.CurrentSession)
					.SetMinTimeout(300)
					.List<IncomingDeliveryNote>()
					.ToList();
		}

		/// <summary>
		/// Recupera todos los albaranes de compra de un proveedor en concreto
		/// </summary>
		/// <param name="supplierId">Identificador del proveedor</param>
		/// <param name="supplierReference">La referencia proporcionada por el proveedor</param>
		/// <returns>Una colección de albaranes de compra</returns>
		public IEnumerable<IncomingDeliveryNote> FindBySupplierReference(int supplierId, string supplierReference)
		{
			// Both arguments are validated up front, so id 0 or an empty reference fails here
			// before any query runs.
			Check.Require(supplierId > 0, "El ID de proveedor debe ser mayor que 0");
			Check.Require(!string.IsNullOrEmpty(supplierReference), "La referencia del proveedor no puede ser nula o vacía");

			return UnitOfWork.CurrentSession.QueryOver<IncomingDeliveryNote>()
				.Where(x => x.Supplier.Id == supplierId)
				.And(x => x.SupplierDocumentNumber == supplierReference)
				.TransformUsing(Transformers.DistinctRootEntity)
				.List()
				.ToList();
		}

		public IEnumerable<IncomingDeliveryNote> FindDraftsByPurchaseOrderId(int purchaseOrderId)
		{
			// Returns the ids of notes in Status 0 (the value the method name treats as draft)
			// that have at least one line tied to any line of the given purchase order.
			const string SQL =
				@"
select IncomingDeliveryNoteId 
from IncomingDeliveryNoteLine idnl inner join IncomingDeliveryNote idn on idnl.IncomingDeliveryNoteId = idn.Id
where PurchaseOrderLineId in (select Id from PurchaseOrderLine where PurchaseOrderId = :purchaseOrderId)
and idn.[Status] = 0";

			// One note with several matching lines yields its id more than once; FindByIds
			// collapses the duplicates in the IN clause.
			int[] incomingDeliveryNoteIds =
				UnitOfWork.CurrentSession.CreateSQLQuery(SQL)
					.SetParameter("purchaseOrderId", purchaseOrderId)
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<int>()
				.ToArray();

			return FindByIds(incomingDeliveryNoteIds);
		}	
	}
}
