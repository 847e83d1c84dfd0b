/*
 * Collects the sale format print details needed to print sales documents in one language. Each
 * GetBy overload reduces its document (invoice, ticket, sales order, delivery notes, cancellation,
 * prepared tickets or prepared lines) to a sequence of ticket lines. That sequence goes to
 * GetByTicketLines, which gathers the distinct sale format ids and makes a single DAO query.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Services
{
	public static class SaleFormatPrintDetailDAOExtensions
	{
		public static IEnumerable<SaleFormatPrintDetail> GetByTicketLines(this ISaleFormatPrintDetailDAO dao, string languageCode, IEnumerable<TicketLine> lines)
		{
			// For each line, the product's sale format id comes first, then those of its addins
			// and of its removed ingredients. Distinct drops repeats, so two lines of product
			// format 5 that each carry addin format 7 yield [5, 7]. ToArray enumerates the lines
			// once, before the query.
			var saleFormats = lines.SelectMany(line => line.Product.SaleFormatId.AsArray()
					.Concat(line.Addins.Select(addin => addin.SaleFormatId))
					.Concat(line.RemovedIngredients.Select(i => i.SaleFormatId))
				)
				.Distinct()
				.ToArray();

			return dao.GetBySaleFormatIds(languageCode, saleFormats);
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, Invoice invoice)
		{
			return GetByTicketLines(dao, languageCode, invoice.GetItemsLines());
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, DeliveryNote[] notes)
		{
			return GetByTicketLines(dao, languageCode, notes.SelectMany(x => x.Lines));
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, Ticket ticket)
		{
			return GetByTicketLines(dao, languageCode, ticket.Lines);
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, SalesOrder order)
		{
			return GetByTicketLines(dao, languageCode, order.Ticket.Lines);
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, DeliveryNote note)
		{
			return GetByTicketLines(dao, languageCode, note.Ticket.Lines);
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, Cancellation cancellation)
		{
			return GetByTicketLines(dao, languageCode, cancellation.Item.Lines);
		}

		/// <summary>
		/// Wraps the single prepared ticket so that it goes through the collection overload.
		/// </summary>
		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, PreparedTicket preparedTicket)
		{
			return GetBy(dao, languageCode, preparedTicket.AsArray());
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, IEnumerable<PreparedTicket> preparedTickets)
		{
			// GetLine maps prepared lines back to ticket lines before the ids are gathered.
			return GetByTicketLines(dao, languageCode, preparedTickets.SelectMany(x => x.PreparedLines.Select(line => line.GetLine())));
		}

		public static IEnumerable<SaleFormatPrintDetail> GetBy(this ISaleFormatPrintDetailDAO dao, string languageCode, IEnumerable<PreparedLine> preparedLines)
		{
			return GetByTicketLines(dao, languageCode, preparedLines.Select(x => x.GetLine()));
		}
	}
}
