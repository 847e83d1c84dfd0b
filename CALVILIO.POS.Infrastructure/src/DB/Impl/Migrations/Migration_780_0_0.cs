/*
 * Widens customer and supplier email columns, sets null lot-control flags to 0 on products of type
 * P, and copies each product's lot-control flag onto five stock line tables.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_780_0_0 : Migration
{
	/// <summary>
	/// Returns false for every database, so no existing schema state is consulted here.
	/// </summary>
	protected override bool HasBeenApplied(IDBContext db) => false;

	protected override void Up(IDBContext db)
	{
		this.IncreaseEmailLength(db);
		this.FixProductHasLotControlFromRetailMigrations(db);
		this.AddHasLotControlToStockedProduct(db);
	}

	void FixProductHasLotControlFromRetailMigrations(IDBContext db)
	{
		// Se ha colado una migración que se ha aplicado mal (a propósito) en algunos entornos,
		// así que la volvemos a hacer
		db.ExecuteNonQuery("update Product set HasLotControl = 0 where HasLotControl is null and Type = 'P'");
	}

	void AddHasLotControlToStockedProduct(IDBContext db)
	{
		void AddHasLotControlToTable(string table)
		{
			// The column starts false on every row; the update then copies the product's flag,
			// treating a null flag as 0, and lines whose ProductId matches no product stay false.
			db.AddNotNullColumn(table, "HasLotControl", "bit", false);
			db.ExecuteNonQuery($"update l set HasLotControl = coalesce(p.HasLotControl, 0) from {table} l inner join Product p on l.ProductId = p.Id");
		}

		AddHasLotControlToTable("InventoryLine");
		AddHasLotControlToTable("InventoryCountLine");
		AddHasLotControlToTable("StockChangeLine");
		AddHasLotControlToTable("InventoryDraftLine");
		AddHasLotControlToTable("StockChangeDraftLine");
	}

	void IncreaseEmailLength(IDBContext db)
	{
		db.AlterColumnType("Customer", "Email", "nvarchar(400) not null");
		db.AlterColumnType("Supplier", "Email", "nvarchar(400) not null");
	}
}
