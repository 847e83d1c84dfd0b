/*
 * Replaces product cost prices with per-warehouse values. Rows are grouped by product name. Each
 * group must name an existing, non-deleted product that is neither a menu nor a recipe; otherwise
 * ArgumentException is thrown. Each row becomes a warehouse id and cost pair, which the calculator
 * factory turns into the product's new cost price before the product is saved. A single flush
 * follows all groups.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
	public class CostPriceByWarehouseImporter : IImporter
	{
		private readonly IProductRepository productRepository;

		private readonly ICostPriceCalculatorFactory costPriceCalculatorFactory;

		public CostPriceByWarehouseImporter(IProductRepository productRepository, ICostPriceCalculatorFactory costPriceCalculatorFactory)
		{
			this.productRepository = productRepository;
			this.costPriceCalculatorFactory = costPriceCalculatorFactory;
		}

		public void Import(DataToImport data, GlobalProgressTracker tracker)
		{
			data.GetCostPriceByWarehouse().GroupBy((CostPriceByWarehouseRow x) => x.ProductName).Each(delegate(IGrouping<string, CostPriceByWarehouseRow> group)
			{
				// Name matching here is an exact equality inside the query, unlike the
				// IsSqlEqualTo comparisons used by other importers.
				var productBase = UnitOfWork.CurrentSession.Query<ProductBase>().FirstOrDefault((ProductBase x) => x.Name == group.Key && x.DeletionDate == null);
				if (productBase == null)
				{
					throw new ArgumentException(group.Key, "No se pudo encontrar el producto con nombre {0} en la importación de precios de coste.".F(group.Key));
				}
				if (productBase.IsMenu)
				{
					throw new ArgumentException(group.Key, "No puede importar el precio de coste del producto {0} porque es un menú.".F(group.Key));
				}
				if (productBase.Origin.IsRecipe())
				{
					throw new ArgumentException(group.Key, "No puede importar el precio de coste del producto {0} porque es una receta.".F(group.Key));
				}
				// Each row triggers its own warehouse query by exact name. A missing warehouse
				// throws from inside the projection, and ToArray forces that to happen before
				// UpdateCostPrice. A blank CostPrice becomes 0 through GetValueOrDefault.
				var costPriceByWarehouses = (from row in @group
					select new CostPriceByWarehouse(UnitOfWork.CurrentSession.Query<POS.Domain.Warehouse.Warehouse>().FirstOrDefault((POS.Domain.Warehouse.Warehouse x) => x.Name == row.WarehouseName && x.DeletionDate == null)?.Id ?? throw new ArgumentException(row.WarehouseName, "No se pudo encontrar el almacén con nombre {0} en la importación de precios de coste.".F(row.WarehouseName)), row.CostPrice.GetValueOrDefault())).ToArray();
				productBase.UpdateCostPrice(costPriceCalculatorFactory.CreateByWarehouse(productBase, costPriceByWarehouses));
				productRepository.Save(productBase);
			});
			// Saves are only flushed here, so an exception in any group leaves every earlier
			// group's changes unflushed.
			UnitOfWork.Current.Flush();
		}
	}
}
