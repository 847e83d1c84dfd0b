using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a production is deleted.
    /// </summary>
    public class ProductionDeletedEvent : DomainEvent
    {
        public ProductionDeletedEvent(Production production)
        {
            this.Production = production;
        }

        public Production Production { get; private set; }
    }
}
