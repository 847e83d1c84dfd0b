/*
 * Reads, writes and maintains catalogue products through the current NHibernate unit-of-work
 * session, so every method needs an open session. Plain saves, deletes and id lookups of
 * ProductBase go through an inner logical-deletion repository, as do the family and category
 * searches. Most other queries build criteria, HQL or raw SQL directly on
 * UnitOfWork.CurrentSession. Priced lookups for a ticket run named queries from the injected query
 * provider and shape their rows with PricedProductResultTransformer. When a warehouse is created
 * or deleted, raw SQL inserts or removes its rows in the CostPriceByWarehouse table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Persistence.Queries;
using CALVILIO.POS.Persistence.Queries.Impl;
using CALVILIO.POS.Persistence.Services;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using IQueryProvider = CALVILIO.POS.Persistence.Services.IQueryProvider;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHProductRepository : IProductRepository
	{
		private readonly IQueryProvider queryProvider;
		/// <summary>
		/// Backs FindById, Delete and Save, and runs the criteria built by FindByFamily and
		/// FindByCategory.
		/// </summary>
		private readonly NHLogicalDeletionRepository<ProductBase> innerRepository = new NHLogicalDeletionRepository<ProductBase>();

		public NHProductRepository(IQueryProvider queryProvider)
		{
			this.queryProvider = queryProvider;
		}

		public ProductBase Load(int id)
		{
			// Session.Load may return a proxy without querying the database, so an unknown id only
			// fails when the proxy is used. Deleted products are not filtered here, unlike
			// FindProductById.
			return UnitOfWork.CurrentSession.Load<ProductBase>(id);
		}

		public IEnumerable<ProductBase> LoadByIds(int[] ids)
		{
			// Issues one query with an IN over Id. UpdateProductsFromDeletedWarehouse calls it in
			// batches of 500 ids.
			return UnitOfWork.CurrentSession.CreateCriteria<ProductBase>()
				.Add(Restrictions.In("Id", ids))
				.List<ProductBase>();
		}

		public IEnumerable<Menu> FindSaleableMenus()
		{
			// Selects products whose class discriminator is 'M' and that have a sale format
			// saleable as main. Both the format and the product must not be deleted.
			return UnitOfWork.CurrentSession.CreateQuery(@"
				select p 
				from SaleFormat sf join sf.Product p 
				where 
					sf.SaleableAsMain = 1 
					and p.class = 'M'
					and sf.DeletionDate is null
					and p.DeletionDate is null"
				).List<Menu>();
		}

		public void UpdateProductsFromDeletedWarehouse(CALVILIO.POS.Domain.Warehouse.Warehouse warehouse)
		{
			// The product ids are read before the DELETE below, because afterwards the rows that
			// name them are gone.
			var products = UnitOfWork.CurrentSession.CreateSQLQuery(
@"
SELECT DISTINCT ProductId
FROM CostPriceByWarehouse
WHERE WarehouseId = :warehouseId")
			.SetInt32("warehouseId", warehouse.Id)
			.List<int>();

			UnitOfWork.CurrentSession.CreateSQLQuery(@"DELETE FROM CostPriceByWarehouse WHERE WarehouseId = :warehouseId")
               .SetInt32("warehouseId", warehouse.Id)
               .ExecuteUpdate();

			// Ids are handled in batches of 500, so 1,200 products give batches of 500, 500 and
			// 200. Each batch is loaded with one LoadByIds call.
			products.Partition(500).ToList().ForEach(ids => {
				var prods = LoadByIds(ids.ToArray()).ToList();

				// refreshProduct is declared null first so the lambda can call itself. From each
				// product it climbs through FindParentsByIngredient to every product whose recipe
				// uses it, then to their parents, and so on upward.
				Action<ProductBase> refreshProduct = null;
				refreshProduct = p => {
					foreach (ProductBase i in FindParentsByIngredient(p.Id))
						refreshProduct(i);
				};

				prods.ForEach(refreshProduct);
			});
		}

		public Product FindProductByPriceLookUpCode(string plu)
		{
			// Matches live Product rows with exactly this PLU, and the distinct-root transformer
			// folds repeated roots into one. UniqueResult then returns null when nothing matches
			// and throws when two distinct products share the code.
			var spec = DetachedCriteria.For<Product>()
				.Add(Restrictions.Conjunction()
					.Add(Restrictions.Eq("PriceLookUpCode", plu))
					.Add(Restrictions.IsNull("DeletionDate")))
					.SetResultTransformer(new DistinctRootEntityResultTransformer());

			return spec.GetExecutableCriteria(UnitOfWork.CurrentSession).UniqueResult<Product>();
		}

		public void UpdateProductForNewWarehouse(CALVILIO.POS.Domain.Warehouse.Warehouse warehouse)
		{
			// Copies a cost price into the new warehouse for every live product with CostPriceMode
			// 1, reading from rows of non-deleted warehouses. DISTINCT collapses a product's
			// several warehouse rows into one inserted row only while their prices agree.
			UnitOfWork.CurrentSession.CreateSQLQuery(@"
INSERT INTO CostPriceByWarehouse (ProductId, CostPrice, WarehouseId)
-- Asumimos que puedo hacer un distinct y sólo saldrá un registro porque
-- si el producto tiene CostPriceMode == 1, el precio será igual en todos
-- los almacenes
SELECT DISTINCT 
	p.Id AS ProductId, 
	cpw.CostPrice AS CostPrice, 
	:warehouseId AS WarehouseId 
FROM Product p 
	INNER JOIN CostPriceByWarehouse cpw ON p.Id = cpw.ProductId
	INNER JOIN Warehouse w on w.Id = cpw.WarehouseId
WHERE p.CostPriceMode = 1 AND p.DeletionDate IS NULL AND w.DeletionDate IS NULL
")
			.SetInt32("warehouseId", warehouse.Id)
			.ExecuteUpdate();
		}

		public ProductBase FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		public void Delete(ProductBase entity)
		{
			// Runs in three steps. Products that took stock from this one are switched to
			// StockControlMode 1 with no StockProductId. Then the product is deleted through the
			// inner repository, and finally every recipe line using it as an ingredient is
			// removed.
			UnitOfWork.CurrentSession.CreateSQLQuery("update Product set StockControlMode = 1,  StockProductId = null where StockProductId = :id")
				.SetInt32("id", entity.Id)
				.ExecuteUpdate();

			innerRepository.Delete(entity);

			UnitOfWork.CurrentSession.CreateSQLQuery("delete from ProductRecipe where IngredientId = :id")
				.SetInt32("id", entity.Id)
				.ExecuteUpdate();
		}

		public Product FindProductById(int id)
		{
			// Get returns null for an unknown id, and a logically deleted product is also turned
			// into null, so callers see a single not-found case.
			var product = UnitOfWork.CurrentSession.Get<Product>(id);
			return (product != null && !product.IsDeleted) ? product : null;
		}

		public Menu FindMenuById(int id)
		{
			// Applies the same not-found rule as FindProductById, for menus.
			var menu = UnitOfWork.CurrentSession.Get<Menu>(id);
			return (menu != null && !menu.IsDeleted) ? menu : null;
		}

		public IList<ProductBase> FindParentsByIngredient(int productId)
		{
			// Returns live products with Origin 2 or 3 whose recipe has a line for productId. The
			// condition on ingredient makes the left join act like an inner join, so products
			// without recipes never appear.
			return UnitOfWork.CurrentSession.CreateQuery(@"
				select p
				from Product p
				left join p.Recipe.items ingredient
				where p.DeletionDate is null and p.Origin in (2, 3) and ingredient.Product.Id = :productId")
				.SetParameter("productId", productId)
				.List<ProductBase>();
		}

		public IList<ProductBase> FindAllWithRecipe()
		{
			// With no ingredient filter, the join yields one row per recipe line, and the
			// distinct-root transformer folds these back into one entry per product. Products of
			// Origin 2 or 3 without lines still appear once because the join is a left join.
			return UnitOfWork.CurrentSession.CreateQuery(@"
				select p
				from Product p
				left join p.Recipe.items ingredient
				where p.DeletionDate is null and p.Origin in (2, 3)")
				.SetResultTransformer(Transformers.DistinctRootEntity)
				.List<ProductBase>();
		}

		public IList<ProductBase> FindByFamily(Family family)
		{
			// The distinct transformer folds rows that the family query repeats into one per
			// product before the inner repository runs it.
			var criteria = new ProductsByFamilyQuery(family).ToDetachedCriteria();
			criteria.SetResultTransformer(Transformers.DistinctRootEntity);

			return innerRepository.FindByCriteria(criteria);
		}

		public IList<ProductBase> FindByCategory(Category category)
		{
			var criteria = new ProductsByCategoryQuery(category).ToDetachedCriteria();
			
			return innerRepository.FindByCriteria(criteria);
		}

		public ProductBase FindByBarcode(string barcode)
		{
			// Only live products whose barcode equals the value exactly; SingleOrDefault fails if
			// two products match. Barcodes is not public, so the join is named by its path.
			return
				UnitOfWork.CurrentSession.CreateCriteria<ProductBase>()
				  .Add(Restrictions.IsNull("DeletionDate"))
				  .CreateCriteria("Barcodes")
					 .Add(Restrictions.Eq("Value", barcode))
				   .UniqueResult<ProductBase>();
		}

		public IList<PricedProduct> FindSaleableAsMainByFamily(int familyId, int ticketId)
		{
			// Each priced lookup runs a named query from the query provider and binds ticketId.
			// PricedProductResultTransformer then turns each row into a PricedProduct.
			return queryProvider.GetNamedQuery("FindPricedProductsByFamily")
				.SetInt32("familyId", familyId)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.List<PricedProduct>();
		}

		public IList<PricedProduct> FindSaleableAsMainByCategory(int categoryId, int ticketId)
		{
			return queryProvider.GetNamedQuery("FindPricedProductsByCategory")
				.SetInt32("categoryId", categoryId)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.List<PricedProduct>();
		}

		public IList<PricedProduct> FindSaleableAsAddinByRole(int addinRoleId, int ticketId)
		{
			return queryProvider.GetNamedQuery("FindPricedAddins")
				.SetInt32("addinRoleId", addinRoleId)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.List<PricedProduct>();
		}

		public IList<PricedProduct> FindSaleableAsMainFormatsByProduct(int productId, int ticketId)
		{
			return queryProvider.GetNamedQuery("FindMainSaleFormatsForProduct")
				.SetInt32("productId", productId)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.List<PricedProduct>();
		}

		public IList<PricedProduct> FindSaleableAsMainByText(string text, int ticketId, int? posId)
		{
			// The text is wrapped as a contains pattern, so "cola" becomes "%cola%". A null posId
			// is sent as -1, the row cap comes from GetMaxFindByTextResults, and the current
			// system time is bound as now.
			return queryProvider.GetNamedQuery("FindPricedProductByText")
				.SetParameter("now", CALVILIO.Common.System.SystemTime.Now())
				.SetInt32("maxResults", GetMaxFindByTextResults())
				.SetString("searchText", string.Concat("%", text, "%"))
				.SetInt32("ticketId", ticketId)
				.SetInt32("posId", posId ?? -1)
				.SetResultTransformer(new PricedProductResultTransformer())
				.List<PricedProduct>();

		}

		public int GetMaxFindByTextResults()
		{
			// Sets the fixed cap of 100 rows for text search.
			return 100;
		}

		public PricedProduct FindByBarcode(string barcode, int ticketId)
		{
			// UniqueResult returns null when no row matches and throws if the named query yields
			// more than one.
			return queryProvider.GetNamedQuery("FindPricedProductByBarcode")
				.SetString("barcode", barcode)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.UniqueResult<PricedProduct>();
		}

		public PricedProduct FindByPriceLookUpCode(string code, int ticketId)
		{
			return queryProvider.GetNamedQuery("FindPricedProductByPriceLookUpCode")
				.SetString("code", code)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.UniqueResult<PricedProduct>();
		}

		public PricedProduct FindById(int id, int ticketId)
		{
			var query = queryProvider.GetNamedQuery("FindPricedProductById");
			var result = query.SetInt32("productId", id)
				.SetInt32("ticketId", ticketId)
				.SetResultTransformer(new PricedProductResultTransformer())
				.UniqueResult<PricedProduct>();

			return result;
		}

		public void Save(ProductBase product)
		{
			innerRepository.Save(product);
		}

	}
}
