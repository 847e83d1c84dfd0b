/*
 * Receives one type of domain event. The in modifier lets a listener for a base event type stand
 * in for a derived one.
 */
using CALVILIO.POS.Domain.Events;
namespace CALVILIO.POS.Domain.EventListeners
{
    public interface IDomainEventListener<in TEvent>
        where TEvent : DomainEvent
    {
        void Notify(TEvent args);
    }
}
