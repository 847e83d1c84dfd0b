/*
 * Signals that a stock change was deleted, carrying that StockChange entity.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    public class StockChangeDeletedEvent : DomainEvent
    {
        public StockChangeDeletedEvent(StockChange stockChange)
        {
            this.StockChange = stockChange;
        }

        public StockChange StockChange { get; private set; }
    }
}
