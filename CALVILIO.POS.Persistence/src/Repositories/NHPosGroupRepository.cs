/*
 * Exposes IPosGroupRepository over one NHLogicalDeletionRepository of PosGroup, which is created
 * along with each repository instance; no checks or conversions are added between callers and that
 * store.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary>
	/// Repository for terminal groups; every call passes straight to the logical-deletion
	/// repository.
	/// </summary>
	public class NHPosGroupRepository : IPosGroupRepository
	{
		/// <summary>
		/// Each repository instance gets its own inner store, and all four methods share it.
		/// </summary>
		private readonly NHLogicalDeletionRepository<PosGroup> innerRepository = new NHLogicalDeletionRepository<PosGroup>();

		#region IRepository Members

		public void Save(PosGroup entity)
		{
			this.innerRepository.Save(entity);
		}

		public void Delete(PosGroup entity)
		{
			this.innerRepository.Delete(entity);
		}

		public PosGroup FindById(int id)
		{
			return this.innerRepository.FindById(id);
		}

		public IList<PosGroup> FindAll()
		{
			return innerRepository.FindAll();
		}

		#endregion
	}
}
