/*
 * Migration that moves product cost prices into a per-warehouse table, renames cost price columns
 * and policies, and adds friendly-name and scheduled preparation settings. HasBeenApplied treats
 * it as done once Product has AvgCostPrice, which is the new name RenameCostPriceToAvgCostPrice
 * gives to CostPrice. AddCostPricesByWarehouseTable must run before that rename, because its
 * insert still reads p.CostPrice.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
	public class Migration_514_0_0: Migration {
		protected override bool HasBeenApplied(IDBContext db) {
			return db.ExistsColumn("Product", "AvgCostPrice");
		}

		protected override void Up(IDBContext db) {
			AddCostPricesByWarehouseTable(db);
			RenameCostPriceToAvgCostPrice(db);
			RenameWarehouseUpdateCostPricePolicyToPurchaseCostPolicy(db);
			AddStockChangeCostPricePolicyToWarehouse(db);
			AddAskForFriendlyNameToSaleCenter(db);
			AddAskForFriendlyNameToTicketLocation(db);
			AddScheduleConfigurationToWorkplace(db);
			AddScheduleConfigurationToSalesOrder(db);
			AddScheduleConfigurationToSalesOrderDraft(db);
		}

		private void AddScheduleConfigurationToSalesOrderDraft(IDBContext db) {
			db.AddNotNullColumn("SalesOrderDraft", "ScheduledPreparation", "bit", false);
		}

		private void AddScheduleConfigurationToSalesOrder(IDBContext db) {
			db.AddNotNullColumn("SalesOrder", "ScheduledPreparation", "bit", false);
		}

		private void AddScheduleConfigurationToWorkplace(IDBContext db) {
			// Scheduling is off by default, and the preparation time stays NULL until it is set.
			db.AddNotNullColumn("Workplace", "EnableSchedulePreparation", "bit", false);
			db.AddNullColumn("Workplace", "SchedulePreparationTime", "datetime");
		}

		private void AddAskForFriendlyNameToSaleCenter(IDBContext db) {
			// Existing sale centers default to Never.
			db.AddNotNullColumn("SaleCenter", "AskForFriendlyName", "int", Common.Restaurant.WhenAskForFriendlyName.Never);
		}

		private void AddAskForFriendlyNameToTicketLocation(IDBContext db) {
			// This column is added to the Ticket table and also defaults to Never.
			db.AddNotNullColumn("Ticket", "AskForFriendlyName", "int", Common.Restaurant.WhenAskForFriendlyName.Never);
		}

		private void AddStockChangeCostPricePolicyToWarehouse(IDBContext db) {
			// Existing warehouses default to WeightedAvgCostPrice for transfers.
			db.AddNotNullColumn("Warehouse", "TransferCostPricePolicy", "int", Common.Warehouse.TransferCostPricePolicy.WeightedAvgCostPrice);
		}

		private void RenameWarehouseUpdateCostPricePolicyToPurchaseCostPolicy(IDBContext db) {
			// Only the column name changes, and stored policy values are kept.
			db.RenameColumn("Warehouse", "UpdateCostPricePolicy", "PurchaseCostPricePolicy");
		}

		private void AddCostPricesByWarehouseTable(IDBContext db) {
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[CostPriceByWarehouse](
	[ProductId] [int] NOT NULL,
	[CostPrice] [decimal](17, 8) NULL,
	[WarehouseId] [int] NOT NULL,
PRIMARY KEY (
	[ProductId] ASC,
	[WarehouseId] ASC
))");
			db.AddForeignKey("FK_CostPriceByWarehouse_ProductId_Product", "CostPriceByWarehouse", "ProductId", "Product");
			db.AddForeignKey("FK_CostPriceByWarehouse_WarehouseId_Warehouse", "CostPriceByWarehouse", "WarehouseId", "Warehouse");
			// Cross join of every non-deleted product with every non-deleted warehouse, with each
			// row seeded from the product's current CostPrice, so 100 products and 3 warehouses
			// give 300 rows. Deleted products or warehouses get no row.
			db.ExecuteNonQuery(@"
insert into CostPriceByWarehouse(ProductId, WarehouseId, CostPrice)
select p.Id, w.Id, p.CostPrice
from Product p, Warehouse w
where p.DeletionDate is null and w.DeletionDate is null");
		}

		private void RenameCostPriceToAvgCostPrice(IDBContext db) {
			db.RenameColumn("Product", "CostPrice", "AvgCostPrice");
		}
	}
}
