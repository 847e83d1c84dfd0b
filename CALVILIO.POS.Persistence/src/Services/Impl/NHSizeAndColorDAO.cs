/*
 * Tells whether sizes, colors or a product have been used in any stock or sales record, checking
 * ticket, inventory count, stock change, purchase order and incoming delivery note lines. Each
 * method runs one SQL Server CASE query whose WHEN branches probe one table each with TOP 1, in
 * that order, and returns 1 at the first table with a match or 0 otherwise, read here as a bool.
 * The multi-id methods pass all ids as one comma-separated string to the database function
 * stringToInts; the others bind the product and a size or color id directly.
 */
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NHSizeAndColorDAO : ISizeAndColorDAO
	{
		public bool ExistsAnySizeMovement(params int[] sizeIds)
		{
			// An empty id array is rejected by Check.Require before any query runs.
			Check.Require(sizeIds.Any(),"Al menos debe haber un id de talla");

			// For ids 3, 7 and 12 this gives "3,7,12", bound as one string so the query text is
			// the same whatever the number of ids.
			var sizeIdsArray = string.Join(",", sizeIds);

			// A subquery with no row yields null, so its "> 0" is not true and the next table is
			// tried. These checks match by size alone across all products, and ticket lines count
			// only when joined to a SaleFormat row.
			const string sql = @"
SELECT CASE 
	WHEN (SELECT TOP 1 1 FROM TicketLine tl INNER JOIN SaleFormat sf ON tl.SaleFormatId = sf.Id WHERE tl.SizeId IN (SELECT Value FROM stringToInts(:sizeIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM InventoryCountLine WHERE SizeId IN (SELECT Value FROM stringToInts(:sizeIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM StockChangeLine WHERE SizeId IN (SELECT Value FROM stringToInts(:sizeIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM PurchaseOrderLine WHERE SizeId IN (SELECT Value FROM stringToInts(:sizeIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM IncomingDeliveryNoteLine WHERE SizeId IN (SELECT Value FROM stringToInts(:sizeIds))) > 0 THEN 1
	ELSE 0
END
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameter("sizeIds", sizeIdsArray)
				.UniqueResult<int>() != 0;
		}

		/// <summary>
		/// Same five tables, limited to one product: ticket lines through SaleFormat.ProductId, the
		/// other tables through their own ProductId.
		/// </summary>
		public bool ExistAnySizeMovement(int productId, int sizeId)
		{
			const string sql = @"
SELECT CASE
	WHEN (SELECT TOP 1 1 FROM TicketLine tl INNER JOIN SaleFormat sf ON tl.SaleFormatId = sf.Id WHERE sf.ProductId = :productId AND tl.SizeId = :sizeId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM InventoryCountLine WHERE ProductId = :productId AND SizeId = :sizeId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM StockChangeLine WHERE ProductId = :productId AND SizeId = :sizeId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM PurchaseOrderLine WHERE ProductId = :productId AND SizeId = :sizeId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM IncomingDeliveryNoteLine WHERE ProductId = :productId AND SizeId = :sizeId) > 0 THEN 1
	ELSE 0
END
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameter("productId", productId)
				.SetParameter("sizeId", sizeId)
				.UniqueResult<int>() != 0;
		}

		public bool ExistsAnyColorMovement(params int[] colorIds)
		{
			// An empty id array is rejected before any query, as in ExistsAnySizeMovement.
			Check.Require(colorIds.Any(), "Al menos debe haber un id de talla");

			// Joined into one string such as "4,9" and handed to stringToInts in each branch.
			var colorIdsArray = string.Join(",", colorIds);

			const string sql = @"
SELECT CASE
	WHEN (SELECT TOP 1 1 FROM TicketLine tl INNER JOIN SaleFormat sf ON tl.SaleFormatId = sf.Id WHERE tl.ColorId IN (SELECT Value FROM stringToInts(:colorIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM InventoryCountLine WHERE ColorId IN (SELECT Value FROM stringToInts(:colorIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM StockChangeLine WHERE ColorId IN (SELECT Value FROM stringToInts(:colorIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM PurchaseOrderLine WHERE ColorId IN (SELECT Value FROM stringToInts(:colorIds))) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM IncomingDeliveryNoteLine WHERE ColorId IN (SELECT Value FROM stringToInts(:colorIds))) > 0 THEN 1
	ELSE 0
END
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameter("colorIds", colorIdsArray)
				.UniqueResult<int>() != 0;
		}

		public bool ExistAnyColorMovement(int productId, int colorId)
		{

			const string sql = @"
SELECT CASE
	WHEN (SELECT TOP 1 1 FROM TicketLine tl INNER JOIN SaleFormat sf ON tl.SaleFormatId = sf.Id WHERE sf.ProductId = :productId AND tl.ColorId = :colorId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM InventoryCountLine WHERE ProductId = :productId AND ColorId = :colorId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM StockChangeLine WHERE ProductId = :productId AND ColorId = :colorId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM PurchaseOrderLine WHERE ProductId = :productId AND ColorId = :colorId) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM IncomingDeliveryNoteLine WHERE ProductId = :productId AND ColorId = :colorId) > 0 THEN 1
	ELSE 0
END
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameter("productId", productId)
				.SetParameter("colorId", colorId)
				.UniqueResult<int>() != 0;
		}

		/// <summary>
		/// True when any line of the product has both a size and a color set.
		/// </summary>
		public bool ExistAnyMovementWithSizeAndColor(int productId)
		{
			const string sql = @"	
SELECT CASE
	WHEN (SELECT TOP 1 1 FROM TicketLine tl INNER JOIN SaleFormat sf ON tl.SaleFormatId = sf.Id WHERE sf.ProductId = :productId AND tl.SizeId IS NOT NULL AND ColorId IS NOT NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM InventoryCountLine WHERE ProductId = :productId AND SizeId IS NOT NULL AND ColorId IS NOT NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM StockChangeLine WHERE ProductId = :productId AND SizeId IS NOT NULL AND ColorId IS NOT NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM PurchaseOrderLine WHERE ProductId = :productId AND SizeId IS NOT NULL AND ColorId IS NOT NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM IncomingDeliveryNoteLine WHERE ProductId = :productId AND SizeId IS NOT NULL AND ColorId IS NOT NULL) > 0 THEN 1
	ELSE 0
END
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameter("productId", productId)
				.UniqueResult<int>() != 0;
		}

		/// <summary>
		/// True when any line of the product has neither size nor color; a line with only one of
		/// them set counts for neither this method nor ExistAnyMovementWithSizeAndColor.
		/// </summary>
		public bool ExistAnyMovementWithoutSizeAndColor(int productId)
		{
			const string sql = @"	
SELECT CASE
	WHEN (SELECT TOP 1 1 FROM TicketLine tl INNER JOIN SaleFormat sf ON tl.SaleFormatId = sf.Id WHERE sf.ProductId = :productId AND tl.SizeId IS NULL AND ColorId IS NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM InventoryCountLine WHERE ProductId = :productId AND SizeId IS NULL AND ColorId IS NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM StockChangeLine WHERE ProductId = :productId AND SizeId IS NULL AND ColorId IS NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM PurchaseOrderLine WHERE ProductId = :productId AND SizeId IS NULL AND ColorId IS NULL) > 0 THEN 1
	WHEN (SELECT TOP 1 1 FROM IncomingDeliveryNoteLine WHERE ProductId = :productId AND SizeId IS NULL AND ColorId IS NULL) > 0 THEN 1
	ELSE 0
END
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameter("productId", productId)
				.UniqueResult<int>() != 0;
		}
	}
}
