/*
 * Stores product tags through an inner NHibernate repository. Deleting a tag first clears its
 * links in the ProductTags table. Tags can also be looked up in bulk by a list of ids.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHProductTagRepository : IProductTagRepository
	{
		private readonly NHRepository<ProductTag> innerRepository = new NHRepository<ProductTag>();

		public void Save(ProductTag entity)
		{
			innerRepository.Save(entity);
		}

		public void Delete(ProductTag entity)
		{
			// The link rows are removed first, so the tag row is no longer referenced when the
			// inner repository deletes it.
			var query = UnitOfWork.CurrentSession.CreateSQLQuery("delete from ProductTags where ProductTagId = :tagId");
			query.SetParameter("tagId", entity.Id);
			query.ExecuteUpdate();

			innerRepository.Delete(entity);
		}

		public ProductTag FindById(int id)
		{
			return innerRepository.Get(id);
		}

		public IList<ProductTag> FindAll()
		{
			return innerRepository.FindAll();
		}

		public IEnumerable<ProductTag> FindByIds(int[] ids)
		{
			// The distinct-root transformer guards against repeated rows, and ToArray runs the
			// query at once, so the list is fetched before returning.
			return UnitOfWork.CurrentSession.QueryOver<ProductTag>()
                    .WhereRestrictionOn(x => x.Id)
                    .IsIn(ids)
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .List().ToArray();
		}
	}
}
