/*
 * Builds a criteria for products that are not deleted and that belong to the given category, as
 * long as that category itself is not deleted.
 */
using System.Linq;
using CALVILIO.POS.Domain.Catalogue;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Queries.Impl
{
	public class ProductsByCategoryQuery : INHQuery
	{
		private readonly Category category;

		public ProductsByCategoryQuery(Category category)
		{
			this.category = category;
		}

		public virtual DetachedCriteria ToDetachedCriteria()
		{
			// The join over Categories can repeat a product row, so the distinct-root transformer
			// returns each product once; the Barcodes association is set to be skipped when
			// fetching.
			var query = DetachedCriteria.For<ProductBase>()
				.CreateAlias("Categories", "category")
				.Add(Restrictions.And(Restrictions.Eq("category.Id", category.Id), Restrictions.IsNull("category.DeletionDate")))
				.Add(Restrictions.IsNull("DeletionDate"))
				.Fetch(SelectMode.Skip, "Barcodes")
				.SetResultTransformer(new DistinctRootEntityResultTransformer());

			return query;
		}
	}
}
