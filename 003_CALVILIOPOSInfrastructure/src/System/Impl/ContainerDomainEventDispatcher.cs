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

		public IDisposable Register<TEvent>(Action<TEvent> action) where TEvent : DomainEvent
		{
			actions.Add(action);
			// The list is looked up again at dispose time, so disposing on another thread removes
			// nothing from the registering thread's list.
			var disposable = new DisposableAction(() => actions.Remove(action));
			return disposable;
		}

		public void ClearAll()
		{
			// Clears only the calling thread's handlers.
			actions.Clear();
		}
	}
}
