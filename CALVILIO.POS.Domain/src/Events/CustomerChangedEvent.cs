/*
 * Wraps a changed customer in a domain event so that handlers receive that customer reference.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a customer changes.
    /// </summary>
    public class CustomerChangedEvent : DomainEvent
    {
        public CustomerChangedEvent(Customer customer)
        {
            this.Customer = customer;
        }

        /// <summary>
        /// The private setter leaves the constructor as the only place that assigns it.
        /// </summary>
        public Customer Customer { get; private set; }
    }
}
