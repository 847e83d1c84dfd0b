/*
 * Turns a SmartMenu order into a Ticket. MapToTicket takes only the order, while CreateTicket also
 * takes the sender.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services
{
    public interface ISmartMenuOrderTicketService
    {
		Ticket CreateTicket(SmartMenuOrderDTO order, SenderDTO sender);
		Ticket MapToTicket(SmartMenuOrderDTO order);
	}
}
