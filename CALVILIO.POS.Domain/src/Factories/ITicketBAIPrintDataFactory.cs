/*
 * Builds TicketBAI print data for an invoice using the given print template.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;

namespace CALVILIO.POS.Domain.Factories
{
	public interface ITicketBAIPrintDataFactory
	{
		TicketBAIPrintData CreateFor(Invoice invoice, PrintTemplate template);
	}
}
