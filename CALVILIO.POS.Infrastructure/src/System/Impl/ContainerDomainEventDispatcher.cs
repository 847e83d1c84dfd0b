using System;
using System.Collections.Generic;
using Castle.Core;
using Castle.Windsor;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.Common.System;
using log4net;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
	public class ContainerDomainEventDispatcher : IDomainEventDispatcher
	{
		private readonly IWindsorContainer container;
	    private readonly ILog log;
	    private readonly ITelemetry telemetry;

	    /// <summary>
	    /// ThreadStatic: each thread has its own handler list. A field initializer would run on
	    /// only one thread, so the list is created lazily through actions.
	    /// </summary>
	    [ThreadStatic]
	    private static List<Delegate> doNotUseMeUseActionsPropertyInstead;
        private List<Delegate> actions { get { return doNotUseMeUseActionsPropertyInstead ?? (doNotUseMeUseActionsPropertyInstead = new List<Delegate>()); } }

        public ContainerDomainEventDispatcher(IWindsorContainer container, ILog log, ITelemetry telemetry)
		{
			this.container = container;
		    this.log = log;
		    this.telemetry = telemetry;
		}

		/// <summary>
		/// Notifies every listener the container holds for the event type, releasing each after
		/// use, then the calling thread's registered handlers; the time taken goes to telemetry.
		/// </summary>
		public void Raise<TEvent>(TEvent args) where TEvent : DomainEvent
		{
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			foreach (var listener in container.ResolveAll<IDomainEventListener<TEvent>>())
			{
				try
				{
					log.DebugFormat("Notificando {0} a {1}", typeof(TEvent).Name, listener.GetType().Name);
					listener.Notify(args);
				}
				finally
				{
					container.Release(listener);
				}
			}
			foreach (var action in actions.ToArray())
			{
				if (action is Action<TEvent>)
				{
					((Action<TEvent>)action)(args);
				}
			}
			telemetry.DomainEvent(args, watch.ElapsedMilliseconds);
		}

		public IDisposable Register<TEvent>(Action<TEvent> action) where TEvent : DomainEvent
		{
			actions.Add(action);
			// The list is looked up again at dispose time, so disposing on another thread removes
			// nothing from the registering thread's list.
			return new DisposableAction(() => actions.Remove(action));
		}

		public void ClearAll()
		{
			// Clears only the calling thread's handlers.
			actions.Clear();
		}
	}
}
