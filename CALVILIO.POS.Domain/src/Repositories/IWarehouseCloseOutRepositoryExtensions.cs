/*
 * Stops changes to stock-moving documents whose movement date is on or before a warehouse
 * close-out. Each public overload picks a date and a set of warehouse ids from its document and
 * calls the private core check. The core throws a DomainException whose localized message names
 * the document date and the first matching close-out's warehouse and date. Several overloads skip
 * the check entirely: draft inventories, lines that are all New, and invoices that are not
 * single-ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;


namespace CALVILIO.POS.Domain.Repositories
{
	using TicketLineStatus=CALVILIO.POS.Common.Ordering.TicketLineStatus;
	using TransferState=CALVILIO.POS.Common.Warehouse.TransferState;
	using StockChangeType=CALVILIO.POS.Common.Warehouse.StockChangeType;
	using InventoryState=CALVILIO.POS.Common.Warehouse.InventoryState;
	using Res=CALVILIO.POS.Common.Localization.Res;
	using Documents=CALVILIO.POS.Domain.Documents;
	using InvoiceContentType = CALVILIO.POS.Common.Documents.InvoiceContentType;

	using Warehouse=CALVILIO.POS.Domain.Warehouse.Warehouse;

	public static class IWarehouseCloseOutRepositoryExtensions
	{
		static void AssertCanUpdateMovements (IWarehouseCloseOutRepository repository, DateTime documentDate, IEnumerable<int> warehouseIds)
		{
			// Gets the last close-out for each warehouse and keeps those whose Date is at or after
			// the document date; because the test is >=, a close-out equal to the document date
			// also blocks. The kept close-outs are sorted in descending order, and the first one
			// goes into the message.
			var latest = warehouseIds
				.Select (repository.GetLastCloseOutDate)
				.Where (x => x.Date >= documentDate)
				.OrderByDescending (x => x)
				.ToArray ();

			if (latest.Any ()) {
				throw new DomainException (Localize.Text (Res.Msg.MSG_EDIT_DOCUMENT_BEFORE_WAREHOUSE_CLOSEOUT, new object[] { documentDate, latest.First ().WarehouseName, latest.First().Date }));
			}
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, StockChange stockChange)
		{
			// For a transfer, the source warehouse is checked at the stock change date; for any
			// other type, the destination warehouse is checked.
			var warehouse = stockChange.Type == StockChangeType.Transfer ? stockChange.TransferDetails.FromWarehouse : stockChange.ToWarehouse;

			AssertCanUpdateMovements (repository, stockChange.Date, warehouse.Id.AsArray ());

			// A received transfer also moved stock into the destination on its reception date, so
			// that warehouse is checked as well; ReceptionDate must have a value in this state.
			if (stockChange.Type == StockChangeType.Transfer && stockChange.TransferDetails.State == TransferState.Received) {
				AssertCanUpdateMovements (repository, stockChange.TransferDetails.ReceptionDate.Value, stockChange.ToWarehouse.Id.AsArray ());
			}
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, Production production)
		{
			AssertCanUpdateMovements (repository, production.Date, production.Warehouse.Id.AsArray ());
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, IncomingDeliveryNote note)
		{
			AssertCanUpdateMovements (repository, note.Date, note.Warehouse.Id.AsArray ());
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, Ticket ticket, DateTime movementDate)
		{
			AssertCanUpdateMovements (repository, ticket.Lines, movementDate);
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, IEnumerable<TicketLine> lines, DateTime movementDate)
		{
			// If every line is still New, no check is made, and an empty line list is never
			// checked either.
			if (lines.Any (x => x.Status != TicketLineStatus.New)) {
				AssertCanUpdateMovements(repository, movementDate, GetWarehouseIds (lines));
			}
		}

		static IEnumerable<int> GetWarehouseIds (IEnumerable<TicketLine> lines)
		{
			// Each warehouse is looked up only once, however many lines use it.
			return lines.Select(x => x.WarehouseId).Distinct().ToArray();
		}

		static IEnumerable<int> GetWarehouseIds (Ticket ticket)
		{
			return GetWarehouseIds (ticket.Lines);
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, Inventory inventory)
		{
			// Draft inventories are never checked.
			if (inventory.State == InventoryState.Draft) {
				return;
			}

			AssertCanUpdateMovements (repository, inventory.Date, inventory.Warehouse.Id.AsArray ());
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, Documents.DeliveryNote note)
		{
			// Checks the business day against the warehouses of every ticket line, with no filter
			// on line status.
			AssertCanUpdateMovements (repository, note.BusinessDay, GetWarehouseIds (note.Ticket));
		}

		public static void AssertCanUpdateMovements (this IWarehouseCloseOutRepository repository, Documents.Invoice invoice)
		{
			// Only single-ticket invoices are checked; here every item must be a Ticket and there
			// must be exactly one, or Cast or Single throws.
			if (invoice.ContentType == InvoiceContentType.SingleTicket) {
				var tickets	= invoice.Items.Cast<Ticket> ();
				var ticket	= tickets.Single ();

				AssertCanUpdateMovements (repository, invoice.BusinessDay, GetWarehouseIds (ticket));
			}
		}
	}
}
