/*
 * Queries sale formats through the current session; most queries exclude formats with a
 * DeletionDate and join to the product, its categories or its family. Queries that may return a
 * format more than once apply DistinctRootEntity so each appears once. FindByDigitalMenu first
 * gathers ids with a multi-step SQL batch, then loads the entities through FindByIds, which
 * queries the ids group by group. Save and Delete go through the inner logical-deletion
 * repository, while RemoveAddins deletes link rows directly in SQL.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using JoinType = NHibernate.SqlCommand.JoinType;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHSaleFormatRepository : ISaleFormatRepository
	{
		private readonly NHLogicalDeletionRepository<SaleFormat> inner = new NHLogicalDeletionRepository<SaleFormat>();

		public SaleFormat FindById(int saleFormatId)
		{
			return inner.FindById(saleFormatId);
		}

		public void Save(SaleFormat format)
		{
			inner.Save(format);
		}

		public void Delete(SaleFormat format)
		{
			inner.Delete(format);
		}

		public IList<SaleFormat> FindAll()
		{
			// Product, its Categories and its Family are fetched in the same query to avoid later
			// lazy loads. The Categories collection fetch repeats each sale format once per
			// category, and DistinctRootEntity collapses those repeats.
			return DetachedCriteria.For<SaleFormat>()
				.Add(Restrictions.IsNull("DeletionDate"))
				.Fetch(SelectMode.Fetch, "Product")
				.Fetch(SelectMode.Fetch, "Product.Categories")
				.Fetch(SelectMode.Fetch, "Product.Family")
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.GetExecutableCriteria(UnitOfWork.CurrentSession)
				.List<SaleFormat>();
		}

		public IEnumerable<SaleFormat> FindByProduct(ProductBase source)
		{
			var query = UnitOfWork
				.CurrentSession
				.QueryOver<SaleFormat>()
				.Where(x => x.DeletionDate == null && x.Product.Id == source.Id)
				.TransformUsing(Transformers.DistinctRootEntity);
			return query.List();
		}

		public IEnumerable<SaleFormat> FindBaseByProduct(params int[] productIds)
		{
			// The In restriction keeps formats of any listed product, and only non-deleted base
			// formats remain.
			var query = UnitOfWork
				.CurrentSession
				.QueryOver<SaleFormat>()
				.Where(Restrictions.In("Product.Id", productIds))
				.Where(x => x.DeletionDate == null && x.IsBase == true)
				.TransformUsing(Transformers.DistinctRootEntity);
			return query.List();
		}

		public IEnumerable<SaleFormat> FindAllBase()
		{
			var query = UnitOfWork
				.CurrentSession
				.QueryOver<SaleFormat>()
				.Where(x => x.DeletionDate == null && x.IsBase)
				.TransformUsing(Transformers.DistinctRootEntity);
			return query.List();
		}

		public IEnumerable<SaleFormat> FindBaseFormatsEnabledForDirectSale()
		{
			// The alias joins Product so that p.UseAsDirectSale can be tested. The result is the
			// non-deleted base formats that are saleable as main and whose product is marked for
			// direct sale.
			return UnitOfWork.CurrentSession
				.CreateCriteria<SaleFormat>()
				.CreateAlias("Product", "p")
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.Eq("IsBase", true))
				.Add(Restrictions.Eq("SaleableAsMain", true))
				.Add(Restrictions.Eq("p.UseAsDirectSale", true))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<SaleFormat>();
		}

		public IEnumerable<SaleFormat> FindByCategory(Category category)
		{
			// Joining p.Categories gives one row per category membership. Deleted formats and
			// formats of deleted products are excluded.
			return UnitOfWork.CurrentSession
				.CreateCriteria<SaleFormat>()
				.CreateAlias("Product", "p")
				.CreateAlias("p.Categories", "c")
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.IsNull("p.DeletionDate"))
				.Add(Restrictions.Eq("c.Id", category.Id))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<SaleFormat>();
		}

		public IEnumerable<SaleFormat> FindBaseFormatsSaleablesAsMainByCategory(Category category)
		{
			// Only the sale format's own DeletionDate is checked here, together with the base and
			// saleable-as-main flags.
			return UnitOfWork.CurrentSession
				.CreateCriteria<SaleFormat>()
				.CreateAlias("Product", "p")
				.CreateAlias("p.Categories", "c")
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.Eq("IsBase", true))
				.Add(Restrictions.Eq("SaleableAsMain", true))
				.Add(Restrictions.Eq("c.Id", category.Id))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<SaleFormat>();
		}

		public SaleFormat FindBaseFormatByPriceLookUpCode(string plu)
		{
			// All matches are listed and FirstOrDefault takes the first. Several base formats
			// sharing a PLU return one of them, and no match returns null.
			return UnitOfWork.CurrentSession
				.CreateCriteria<SaleFormat>()
				.CreateAlias("Product", "p")
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.Eq("IsBase", true))
				.Add(Restrictions.Eq("SaleableAsMain", true))
				.Add(Restrictions.Eq("p.PriceLookUpCode", plu))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<SaleFormat>()
				.FirstOrDefault();
		}

		public int[] FindIdsByCategory(Category category)
		{
			// Projects only the Id column, returning plain ids under the same filters as
			// FindByCategory.
			return UnitOfWork.CurrentSession
				.CreateCriteria<SaleFormat>()
				.CreateAlias("Product", "p")
				.CreateAlias("p.Categories", "c")
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.IsNull("p.DeletionDate"))
				.Add(Restrictions.Eq("c.Id", category.Id))
				.SetProjection(Projections.Property("Id"))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<int>()
				.ToArray();
		}

		public IEnumerable<SaleFormat> FindByFamily(Family family)
		{
			// Eq against the Family entity compares by its identifier.
			var query = UnitOfWork
				.CurrentSession
				.CreateCriteria<SaleFormat>()
				.CreateAlias("Product", "p")
				.Add(Restrictions.IsNull("DeletionDate"))
				.Add(Restrictions.Eq("p.Family", family))
				.Add(Restrictions.IsNull("p.DeletionDate"))
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<SaleFormat>();
			return query;
		}

		public IEnumerable<SaleFormat> FindByDigitalMenu(DigitalMenu menu)
		{

			// Gathers the menu's categories, the items categories of menu groups whose products
			// sit in those categories, and the suggested category, then adds one level of their
			// subcategories. From these it keeps non-deleted formats of products not sold by size
			// and colour with type 'P', or with type 'M' when saleable as main, then adds those
			// formats' addins. Because AND binds tighter than OR, the subcategory branch skips the
			// Type and SaleableAsMain tests. The last select widens the result to every
			// non-deleted format of each product found.
			var digitalMenuIds = UnitOfWork
				.CurrentSession
				.CreateSQLQuery(@"
declare @DigitalMenuCategoryIds table(Id int);
declare @CategoryIds table (Id int);
declare @SubCategoryIds table (Id int);
declare @AllCategoryIds table (Id int);
declare @SaleFormatIds table (Id int);
declare @AddinsSaleFormatId table(Id int);

insert into @DigitalMenuCategoryIds 
	select dmc.CategoryId from DigitalMenuCategory dmc where dmc.DigitalMenuId = :digitalMenuId

insert into @CategoryIds 
	select Id from @DigitalMenuCategoryIds

        union

        -- Ids de las categorías de los menús de la carta digital
        select mg.ItemsCategoryId 
        from
                ProductCategory pc inner join Product p on p.Id = pc.ProductId
                inner join MenuGroup mg ON mg.ProductId = p.Id
                inner join SaleFormat sf on sf.ProductId = p.Id
        where
                -- Menús en categorías de carta
                pc.CategoryId in (select Id from @DigitalMenuCategoryIds)
                and p.Type = 'M' and sf.SaleableAsMain = 1
                -- Menús en subcategorías de la carta
                or pc.CategoryId in (
                        select subCategory.Id
                        from Category subCategory
                        where subCategory.ParentCategoryId in (select Id from @DigitalMenuCategoryIds)

                )

        union

        -- Id de la categoría sugerida
        select SuggestedCategoryId from DigitalMenu dm where dm.Id = :digitalMenuId

insert into @SubCategoryIds
	select Id from Category where ParentCategoryId in (select Id from @CategoryIds)

insert into @AllCategoryIds
	select Id from @CategoryIds union select Id from @SubCategoryIds

insert into @SaleFormatIds
	select distinct sf.Id
        from
                SaleFormat sf inner join Product p on p.Id = sf.ProductId
                inner join ProductCategory pc on pc.ProductId = p.Id
        where
                sf.DeletionDate is null and p.DeletionDate is null
                and pc.CategoryId in (select Id from @AllCategoryIds where Id is not null)
                and p.IsSoldBySizeAndColor = 0
                and (p.Type = 'P' or (p.Type = 'M' and sf.SaleableAsMain = 1))

insert into @AddinsSaleFormatId
	 select distinct a.AddinId
        from
                AddinRoleAddin a inner join AddinRole r on r.Id = a.AddinRoleId
                inner join SaleFormat sf on sf.Id = r.SaleFormatId
                inner join Product p on p.Id = sf.ProductId
        where
                sf.DeletionDate is null and p.DeletionDate is null
                and r.SaleFormatId in (select Id from @SaleFormatIds)
                and p.IsSoldBySizeAndColor = 0


select Id from Saleformat where ProductId in (select ProductId from SaleFormat where Id in (select Id from @SaleFormatIds union select Id from @AddinsSaleformatId)) and DeletionDate is null
")
				.SetParameter("digitalMenuId", menu.Id)
				.List()
				.Cast<int>()
				.ToArray();

			// Loading through FindByIds batches the id list and applies the DeletionDate filter
			// again.
			return FindByIds(digitalMenuIds);
		}

		public IEnumerable<SaleFormat> FindByIds(IEnumerable<int> saleFormatIds)
		{
			// Runs one query per group yielded by Partition(500) and concatenates the results into
			// an array. Ids of deleted or missing formats are left out of the result.
			return saleFormatIds.Partition(500)
				.SelectMany(ids => UnitOfWork
					.CurrentSession
					.QueryOver<SaleFormat>()
					.WhereRestrictionOn(x => x.Id).IsIn(ids)
					.And(Restrictions.IsNull("DeletionDate"))
					.TransformUsing(Transformers.DistinctRootEntity)
					.List())
				.ToArray();
		}

		public int? GetDefaultVatId(int saleFormatId)
		{
			var vatId = UnitOfWork.CurrentSession
				.Query<SaleFormat>()
				.Where(x => x.Id == saleFormatId)
				.Select(x => x.Product.Vat.Id)
				.SingleOrDefault();

			// SingleOrDefault yields 0 when no format has this id, and 0 maps to null. A missing
			// format and a VAT id of 0 therefore both return null, while a VAT id of 7 comes back
			// as 7.
			return vatId == 0 ? null : (int?)vatId;
		}

		public void RemoveAddins(int[] addinSaleFormatIds)
		{
			// Runs SQL directly, so AddinRoleAddin rows are removed in the database without
			// updating any AddinRole entities already loaded in the session.
			UnitOfWork.CurrentSession
				.CreateSQLQuery(@"delete from AddinRoleAddin where AddinId in (:addinIds)")
				.SetParameterList("addinIds", addinSaleFormatIds)
				.ExecuteUpdate();
		}
	}
}
