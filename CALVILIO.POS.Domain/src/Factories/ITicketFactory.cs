/*
 * Creates tickets for a location, POS, user and business date, clones opened tickets with or
 * without their identity, optionally keeping discounts, and creates refund tickets from an
 * invoice.
 */
using CALVILIO.POS.Domain.Restaurant;
using System;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Factories
{
	public interface ITicketFactory
	{
	    Ticket CreateFor(TicketLocation ticketLocation, PosBase pos, User user, DateTime businessDate);
        Ticket CloneOpenedWithIdentity(Ticket original, bool keepDiscounts);
        Ticket CloneOpenedWithoutIdentity(Ticket original, bool keepDiscounts);
		Ticket CreateTicketForRefund(DateTime getBusinessDay, PosBase pos, User user, Invoice invoice);
	}
}
