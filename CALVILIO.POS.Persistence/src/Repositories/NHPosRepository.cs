/*
 * Delegates POS persistence to a logical-deletion repository. It adds a lookup of POS ids by
 * workplace and a check of whether a POS may be deleted.
 */
namespace CALVILIO.POS.Persistence.Repositories
{
	using System.Collections.Generic;
	using System.Linq;

	using CALVILIO.Common.Extensions;
	using CALVILIO.POS.Domain.Ordering;
	using CALVILIO.POS.Domain.Repositories;
	using CALVILIO.POS.Domain.Restaurant;
	using CALVILIO.Stack.Persistence;
	using NHibernate;

	public class NHPosRepository : IPosRepository
	{
		private readonly NHLogicalDeletionRepository<PosBase> innerRepository = new NHLogicalDeletionRepository<PosBase>();

		#region IRepository Members

		public void Save(PosBase entity)
		{
			this.innerRepository.Save(entity);
		}

		public void Delete(PosBase entity)
		{
			this.innerRepository.Delete(entity);
		}

		public PosBase FindById(int id)
		{
			return this.innerRepository.FindById(id);
		}

		public IList<PosBase> FindAll()
		{
			return innerRepository.FindAll();
		}

		#endregion

		/// <summary>
		/// Queries the session directly, with no deletion filter of its own, and matches POS by the
		/// workplace of their group.
		/// </summary>
		public int[] GetPosIdsByWorkplaceIncludingDeleted(Domain.Restaurant.Workplace workplace)
		{
			return UnitOfWork.CurrentSession.Query<PosBase>().Where(x => x.Group.Workplace.Id == workplace.Id).Select(x => x.Id).ToArray();
		}

		public bool CanDelete(int posId)
		{
			// False when a non-deleted InternalSupplier row points at this POS, or when FindAll
			// returns exactly one POS. IsUsedInInternalSupplier runs first, so a POS in use never
			// triggers the FindAll.
			return !IsUsedInInternalSupplier(posId) && !IsLastPos();
		}

		private bool IsLastPos() => FindAll().Count == 1;

		private bool IsUsedInInternalSupplier(int posId)
		{
			var query = UnitOfWork.CurrentSession.CreateSQLQuery($"SELECT COUNT(Id) FROM [InternalSupplier] WHERE [PosId] = :posId AND [DeletionDate] IS NULL");
			query.SetParameter("posId", posId);

			return query.UniqueResult<int>() > 0;
		}

	}
}
