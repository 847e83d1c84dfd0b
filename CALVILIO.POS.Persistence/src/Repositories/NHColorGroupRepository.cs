/*
 * Color group repository that passes every call unchanged to one
 * NHLogicalDeletionRepository<ColorGroup>, so its delete and lookup rules are that class's.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHColorGroupRepository : IColorGroupRepository
	{
		/// <summary>
		/// Created with this repository and used by all four methods.
		/// </summary>
		private readonly NHLogicalDeletionRepository<ColorGroup> inner = new NHLogicalDeletionRepository<ColorGroup>();

		public void Save(ColorGroup entity)
		{
			inner.Save(entity);
		}

		public void Delete(ColorGroup entity)
		{
			inner.Delete(entity);
		}

		public ColorGroup FindById(int id)
		{
			return inner.FindById(id);
		}

		public IList<ColorGroup> FindAll()
		{
			return inner.FindAll();
		}
	}
}
