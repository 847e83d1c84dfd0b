/*
 * Defines what a cancellation can be built from, a ticket or a sales order, and the read-only data
 * such a source exposes: its lines, pricing, customer, amount, business day, and location and
 * table details.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    /// <summary>
    /// The two kinds of document a cancellation can come from.
    /// </summary>
    public enum CancellationSource
    {
        Ticket,
        SalesOrder
    }

    public interface ICancellationItem
    {
        int Id { get; }
        int TicketId { get; }
        bool IsFrozen { get; }
		IList<TicketLine> Lines { get; }
        bool ApplySurcharge { get; }
        PriceList PriceList { get; }
        BuyerCustomer Customer { get; }
        AbstractAmount Amount { get; }
		DateTime BusinessDay { get; }
        int? PreparationNumber { get; }
        TicketLocation Location { get; }
        int? TableCompanions { get; }
        UsePriceList UsePriceList { get; }
    }
}
