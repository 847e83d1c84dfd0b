/*
 * Raises typed domain events and registers handler actions, each registration returning an
 * IDisposable, with one call that clears all registrations.
 */
using System;

namespace CALVILIO.POS.Domain.Events
{
    public interface IDomainEventDispatcher
    {
        void Raise<TEvent>(TEvent args) where TEvent : DomainEvent;
        IDisposable Register<TEvent>(Action<TEvent> action) where TEvent : DomainEvent;
        void ClearAll();
    }
}
