/*
 * Divides a ticket according to closing quantities. Lines move to a pending side or a closing
 * side, and a check reports whether the quantities close the whole ticket. TicketDivision, from
 * the Impl namespace, is built from either a ticket DTO or a division DTO.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Services.Impl;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
    public interface ISplitTicketService
    {
		void MoveLinesToPending(Ticket originalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities);
		void MoveLinesToClosing(Ticket orginalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities);
		bool IsClosingTheWholeTicket(Ticket originalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities);
		TicketDivision CreateDivision(TicketDTO ticket);
		TicketDivision CreateDivision(TicketDivisionDTO division);
    }
}
