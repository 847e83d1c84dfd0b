/*
 * Persists inventories in the current session and loads them by id, either plainly or under a
 * write lock, turning a missing id into a localized DomainException.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using System.Collections.Generic;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary>
	/// Repositorio de Inventory
	/// </summary>
	public class NHInventoryRepository : IInventoryRepository
	{
		public void Save(Inventory entity)
		{
			UnitOfWork.CurrentSession.Save(entity);
		}

		public Inventory GetForModification(int inventoryId)
		{
			// Loading through GetForReadonly first means a missing id throws before any lock is
			// requested; the upgrade lock then holds the row until the transaction ends.
			var inventory = GetForReadonly(inventoryId);

			UnitOfWork.CurrentSession.Lock(inventory, LockMode.Upgrade);

			return inventory;
		}

		public void Delete(Inventory entity)
		{
			UnitOfWork.CurrentSession.Delete(entity);
		}

		public Inventory GetForReadonly(int id)
		{
			var inventory = UnitOfWork.CurrentSession.Get<Inventory>(id);

			if (inventory == null)
			{
				throw new DomainException(Localize.Text(Res.Msg.MSG_INVENTORY_NOT_FOUND));
			}

			return inventory;
		}

		public IList<Inventory> FindAll()
		{
			// The distinct transformer drops duplicate roots from joined results.
			return UnitOfWork.CurrentSession.CreateCriteria(typeof (Inventory))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<Inventory>();
		}
	}
}
