/*
 * Adds POS preparation and parking options, a ticket flag, an optional supplement product per sale
 * center and product stock limits, each as new columns on existing tables.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	/// <summary>
	/// Migración 5
	///  - Preparación Automática: UseAutomaticPreparation
	///  - Acción al aparcar: ParkTicketAction
	///  - Realizar cierre diario al finalizar día: MakeBalanceOnCloseDay
	/// </summary>
	public class Migration_5_0_0 : Migration
	{
		/// <summary>
		/// Checks only UseAutomaticPreparation, the first column UpdatePosTable adds.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Pos", "UseAutomaticPreparation");
		}

		protected override void Up(IDBContext db)
		{
			// POS: Opciones de preparación automática
			UpdatePosTable(db);
			// Ticket: Estado de preparación.
			UpdateTicketTable(db);
			UpdateSaleCenterTable(db);
			// Producto: Existencias
			UpdateProductTable(db);
		}

		private static void UpdatePosTable(IDBContext db)
		{
			// MakeBalanceOnCloseDay defaults to true, while the other new flags default to false
			// or 0.
			db.AddNotNullColumn("Pos", "UseAutomaticPreparation", "Bit", false);
			db.AddNotNullColumn("Pos", "ParkTicketAction", "int", 0);
			db.AddNotNullColumn("Pos", "MakeBalanceOnCloseDay", "Bit", true);
		}

		private static void UpdateTicketTable(IDBContext db)
		{
			db.AddNotNullColumn("Ticket", "MainCoursesRequested", "Bit", false);
		}

		private static void UpdateSaleCenterTable(IDBContext db)
		{
			// Nullable, so existing sale centers need no supplement; the foreign key ties any
			// value that is set to a Product row.
			db.AddNullColumn("SaleCenter", "SupplementProductId", "int");
			db.AddForeignKey("FK_SaleCenter_SupplementProductId_Product", "SaleCenter", "SupplementProductId", "Product");
		}

		private static void UpdateProductTable(IDBContext db)
		{
			// Both stock limits use 0 as their default.
			db.AddNotNullColumn("Product", "MaxStock", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Product", "MinStock", "decimal(12,3)", 0m);
		}
	}
}
