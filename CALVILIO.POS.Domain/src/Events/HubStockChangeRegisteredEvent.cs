using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a stock change received from the hub has been registered.
    /// </summary>
    public class HubStockChangeRegisteredEvent : DomainEvent
    {
        public HubStockChangeRegisteredEvent(StockChange stockChange)
        {
            this.StockChange = stockChange;
        }

        public StockChange StockChange { get; private set; }
    }
}
