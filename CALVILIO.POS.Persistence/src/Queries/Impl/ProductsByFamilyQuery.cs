/*
 * Builds a criteria for products whose Family equals the given family and whose DeletionDate is
 * null, with duplicate root entities removed from the result.
 */
using CALVILIO.POS.Domain.Catalogue;
using NHibernate.Transform;
using NHibernate.Criterion;
using NHibernate.SqlCommand;

namespace CALVILIO.POS.Persistence.Queries.Impl
{
	public class ProductsByFamilyQuery : INHQuery
	{
		private readonly Family family;

		public ProductsByFamilyQuery(Family family)
		{
			this.family = family;
		}

		public virtual DetachedCriteria ToDetachedCriteria()
		{
			var query = DetachedCriteria.For<ProductBase>()
				.Add(Restrictions.And(Restrictions.Eq("Family", family), Restrictions.IsNull("DeletionDate")))
				.Add(Restrictions.IsNull("DeletionDate"))
				.SetResultTransformer(new DistinctRootEntityResultTransformer());

			return query;
		}
	}
}
