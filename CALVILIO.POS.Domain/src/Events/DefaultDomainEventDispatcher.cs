/*
 * Keeps an in-memory list of event handlers and calls the matching ones synchronously when an
 * event is raised. Registering returns a disposable that removes that handler again, and ClearAll
 * drops every handler at once.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Domain.Events
{
    public class DefaultDomainEventDispatcher : IDomainEventDispatcher
    {
        private readonly List<Delegate> actions = new List<Delegate>();

        public void Raise<TEvent>(TEvent args) where TEvent : DomainEvent
        {
            foreach (var action in actions)
            {
                // Handlers are stored untyped, so the delegate's type decides which ones run: only
                // those assignable to Action<TEvent> for the raised type TEvent.
                if (action is Action<TEvent>)
                {
                    ((Action<TEvent>)action)(args);
                }
            }
        }

        public IDisposable Register<TEvent>(Action<TEvent> action) where TEvent : DomainEvent
        {
            actions.Add(action);
            return new DisposableAction(
                () => actions.Remove(action)
            );
        }

        public void ClearAll()
        {
            actions.Clear();
        }
    }
}
