using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a cash transaction is registered.
    /// </summary>
    public class CashTransactionRegisteredEvent : DomainEvent
    {
        public CashTransactionRegisteredEvent(CashTransaction transaction)
        {
            this.Transaction = transaction;
        }

        public CashTransaction Transaction { get; private set; }
    }
}
