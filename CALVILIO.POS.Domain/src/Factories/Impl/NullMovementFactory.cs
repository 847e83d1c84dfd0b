/*
 * Implements IMovementFactory as a no-op. Every CreateFrom overload and CreateSimulatedMovements
 * ignores its input and returns a new empty list, so callers get no stock movements but can still
 * iterate or add to the result.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Factories.Impl
{
    public class NullMovementFactory : IMovementFactory
    {
        /// <summary>
        /// Each call allocates a fresh list instead of sharing one, so a caller that adds to a
        /// returned list cannot affect later results.
        /// </summary>
        public IList<Movement> CreateFrom(IncomingDeliveryNote note)
        {
            return new List<Movement>();
        }
        public IList<Movement> CreateFrom(DeliveryNote note)
        {
            return new List<Movement>();
        }
        public IList<Movement> CreateFrom(Ticket ticket, System.DateTime movementDate)
        {
            return new List<Movement>();
        }
        public IList<Movement> CreateFrom(Production production)
        {
            return new List<Movement>();
        }
        public IList<Movement> CreateSimulatedMovements(TicketLine line)
        {
            return new List<Movement>();
        }
        public IList<Movement> CreateFrom(Inventory inventory)
        {
            return new List<Movement>();
        }
        public IList<Movement> CreateFrom(StockChange stockChange)
        {
            return new List<Movement>();
        }
    }
}
