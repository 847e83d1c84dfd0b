using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a production is completed.
    /// </summary>
    public class ProductionCompletedEvent : DomainEvent
    {
        public ProductionCompletedEvent(Production production)
        {
            this.Production = production;
        }

        public Production Production { get; private set; }
    }
}
