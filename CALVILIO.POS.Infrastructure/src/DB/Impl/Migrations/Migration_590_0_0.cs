/*
 * Adds kitchen and receipt print settings, warehouse close-out tables, a product cost-price mode,
 * digital-menu terms, a POS location action and Adyen workplace settings, and strips the time of
 * day from stock change dates. Up runs its helpers in a fixed sequence. AddWarehouseCloseOut
 * creates the header table before the line table, because the line table's foreign key points to
 * the header.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_590_0_0 : Migration
	{
		/// <summary>
		/// Detects the migration by the TopMargin column, which the first step of Up creates.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("KitchenPrintTemplate", "TopMargin");
		}

		protected override void Up(IDBContext db)
		{
			AddBlankLinesToKitchenPrintTemplates(db);
			AddShowRegisteredTipToPrintTemplate(db);
			AddWarehouseCloseOut(db);
			TruncateStockChangeDates(db);
			AddCostPriceModeToProduct(db);
			AddTermsAndConditionsToDigitalMenu(db);
			AddOnSelectLocationActionToPos(db);
			AddAdyenExternalSettingsToWorkplace(db);
		}

		private void AddAdyenExternalSettingsToWorkplace(IDBContext db)
		{
			db.AddNullColumn("Workplace", "AdyenStore", "nvarchar(250)");
			db.AddNullColumn("Workplace", "AdyenExternalApiBaseUrl", "nvarchar(250)");
			db.AddNullColumn("Workplace", "AdyenExternalWebhookHmac", "nvarchar(250)");
		}

		private void AddOnSelectLocationActionToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "OnSelectLocationAction", "int", OnSelectLocationAction.LoadOpenedOrCreateNewTicket);
		}

		private void AddCostPriceModeToProduct(IDBContext db)
		{
			db.AddNotNullColumn("Product", "CostPriceMode", "int", CostPriceMode.Global);
		}

		private void AddTermsAndConditionsToDigitalMenu(IDBContext db)
		{
			db.AddNotNullColumn("DigitalMenu", "TermsAndConditions", "nvarchar(max)", "");
		}

		private void TruncateStockChangeDates(IDBContext db)
		{
			// Counts whole days from the zero base date and adds them back to it, so a value at
			// 15:42 on any day becomes midnight of that same day; values already at midnight stay
			// as they are.
			db.ExecuteNonQuery("update StockChange set [Date] = dateadd(dd, datediff(dd,0, [Date]), 0)");
		}

		private void AddWarehouseCloseOut(IDBContext db)
		{
			// Close-out header with one row per warehouse and date, holding the summed cost; money
			// columns use decimal(17, 8).
			db.ExecuteNonQuery(@"
CREATE TABLE [WarehouseCloseOut](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Date] [datetime] NOT NULL,
	[WarehouseId] [int] NOT NULL,
	[TotalCostPrice] [decimal](17, 8) NOT NULL,
PRIMARY KEY 
(
	[Id] ASC
))");

			db.AddForeignKey("FK_WarehouseCloseOut_WarehouseId_Warehouse", "WarehouseCloseOut", "WarehouseId", "Warehouse");

			// Lines hold per-product cost, quantity and total; the nullable WarehouseCloseOutId
			// and WarehouseCloseOutLineIndex tie each line to its close-out.
			db.ExecuteNonQuery(@"
CREATE TABLE [WarehouseCloseOutLine](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[ProductId] [int] NOT NULL,
	[CostPrice] [decimal](17, 8) NOT NULL,
	[QuantityInSaleUnit] [decimal](12, 3) NOT NULL,
	[TotalCostPrice] [decimal](17, 8) NOT NULL,
	[WarehouseCloseOutId] [int] NULL,
	[WarehouseCloseOutLineIndex] [int] NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))
");

			db.AddForeignKey("FK_WarehouseCloseOutLine_WarehouseCloseOutId_WarehouseCloseOut", "WarehouseCloseOutLine", "WarehouseCloseOutId", "WarehouseCloseOut");
		}

		private void AddShowRegisteredTipToPrintTemplate(IDBContext db)
		{
			db.AddNotNullColumn("PrintTemplate", "ShowRegisteredTip", "bit", false);
		}

		private void AddBlankLinesToKitchenPrintTemplates(IDBContext db)
		{
			// New not-null margin columns, with 4 and 8 passed as their defaults.
			db.AddNotNullColumn("KitchenPrintTemplate", "TopMargin", "int", 4);
			db.AddNotNullColumn("KitchenPrintTemplate", "BottomMargin", "int", 8);
		}
	}
}
