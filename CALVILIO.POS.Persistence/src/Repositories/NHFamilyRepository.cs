/*
 * Reads and writes product families, delegating basic persistence to an inner generic repository
 * and building its own queries that skip rows with a DeletionDate set.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary> 
	/// Repositorio de familias
	/// </summary>
	public class NHFamilyRepository : IFamilyRepository
	{
		private readonly NHLogicalDeletionRepository<Family> innerRepository = new NHLogicalDeletionRepository<Family>();

		public void Save(Family entity)
		{
			innerRepository.Save(entity);
		}

		public Family FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		public IList<Family> FindAll()
		{
			return innerRepository.FindAll();
		}

		public IList<Family> FindParents()
		{
			// Returns top-level families only, those with no parent; the distinct transformer
			// drops duplicate roots that joined fetches could return.
			return innerRepository.FindByCriteria(DetachedCriteria.For<Family>()
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.IsNull("ParentFamily"))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				);
		}

		public IList<Family> FindVisibleChildren(int parentId)
		{
			// Returns undeleted children of the given parent that are flagged ShowInPos; a parent
			// without such children gives an empty list.
			return innerRepository.FindByCriteria(DetachedCriteria.For<Family>()
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.Eq("ShowInPos", true))
				.Add(Restrictions.Eq("ParentFamily.Id", parentId))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				);
		}

		public IList<Family> FindVisibleInPos(int posId)
		{
			// The left join keeps families with no groups, which can still pass through
			// ValidForAllPosGroups; distinct collapses rows repeated per matching group, so a
			// family in groups 3 and 5 appears once.
			var q =
				UnitOfWork.CurrentSession.CreateQuery(@"
				select distinct f 
				from 
					Family as f
					left join f.ValidPosGroups fg
				where
					f.ShowInPos and 
					f.DeletionDate is null and
					f.ParentFamily is null and
					(f.ValidForAllPosGroups or fg.Id in (select pg.Id from PosBase as p join p.Group pg where p.Id = :posId)) 
				")
				.SetParameter("posId", posId);

			return q.List<Family>();
		}

		public void Delete(Family entity)
		{
			innerRepository.Delete(entity);
		}
	}
}
