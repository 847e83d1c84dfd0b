/*
 * Derives warehouse movements from documents that affect stock: incoming and outgoing delivery
 * notes, tickets, inventories, stock changes and productions.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Factories
{
    public interface IMovementFactory
	{
        IList<Movement> CreateFrom(IncomingDeliveryNote note);
        IList<Movement> CreateFrom(DeliveryNote note);
        /// <summary>
        /// The caller supplies the movement date instead of taking it from the ticket.
        /// </summary>
        IList<Movement> CreateFrom(Ticket ticket, System.DateTime movementDate);
        IList<Movement> CreateFrom(Inventory inventory);
        IList<Movement> CreateFrom(StockChange stockChange);
        IList<Movement> CreateFrom(Production production);
        /// <summary>
        /// Builds movements for a single line; the name marks them as simulated.
        /// </summary>
        IList<Movement> CreateSimulatedMovements(TicketLine line);
    }
}
