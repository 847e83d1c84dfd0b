/*
 * Signals that a stock change was updated, carrying that StockChange entity.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    public class StockChangeUpdatedEvent : DomainEvent
    {
        public StockChangeUpdatedEvent(StockChange stockChange)
        {
            this.StockChange = stockChange;
        }

        public StockChange StockChange { get; private set; }
    }
}
