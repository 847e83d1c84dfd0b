/*
 * Static entry point for domain events: handlers register through one process-wide dispatcher, and
 * Raise stamps the current profile onto each event before handing it over. Muting and the active
 * profile are per thread, so Mute and UseProfile affect only raises on the calling thread, while
 * the dispatcher and its handlers are shared by all threads. Each scoping call returns a
 * disposable that undoes its change.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Domain.Events
{
    public static class DomainEvents
    {
        [ThreadStatic]
        private static bool muted;

        [ThreadStatic]
        private static DomainEventProfile profile;

        private static IDomainEventDispatcher dispatcher;

        public static IDomainEventDispatcher Dispatcher
        {
            get { return dispatcher; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                dispatcher = value;
            }
        }

        static DomainEvents()
        {
            Dispatcher = new DefaultDomainEventDispatcher();
            profile = DomainEventProfile.Default;
        }

        public static IDisposable Mute()
        {
            muted = true;
            return new DisposableAction(() => muted = false);
        }

        public static IDisposable UseProfile(DomainEventProfile newProfile)
        {
            var previousPofile = profile;
            profile = newProfile;
            // Restores the profile captured at call time, so nested uses must be disposed
            // innermost first.
            return new DisposableAction(() => profile = previousPofile);
        }

        public static IDisposable NewScope()
        {
            // Nothing happens on creation; disposing removes every handler from the shared
            // dispatcher, not just those added inside the scope.
            return new DisposableAction(
                () => Dispatcher.ClearAll()
            );
        }

        public static IDisposable Register<TEvent>(Action<TEvent> action)
            where TEvent : DomainEvent
        {
            return Dispatcher.Register<TEvent>(action);
        }

        public static void Raise<TEvent>(TEvent args)
            where TEvent : DomainEvent
        {
            if (!muted)
            {
                args.Profile = profile;
                Dispatcher.Raise(args);
            }
        }
    }
}
