using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a cash transaction received from the hub has been registered.
    /// </summary>
    public class HubCashTransactionRegisteredEvent : DomainEvent
    {
        public HubCashTransactionRegisteredEvent(CashTransaction transaction)
        {
            this.Transaction = transaction;
        }

        public CashTransaction Transaction { get; private set; }
    }
}
