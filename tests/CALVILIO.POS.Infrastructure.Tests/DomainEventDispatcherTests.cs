/*
 * Checks that the container-backed dispatcher delivers a raised event to two kinds of receiver.
 * Listeners resolved from the Windsor container get every event. Delegates passed to Register get
 * events only while the handle that Register returns is still undisposed.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Infrastructure.System.Impl;
using log4net;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class DomainEventDispatcherTests
    {
        [Fact]
        public void A_raised_event_reaches_the_container_listeners_and_the_handlers_registered_until_disposed()
        {
            var container = new WindsorContainer();
            var listener = new RecordingListener();
            container.Register(Component.For<IDomainEventListener<TestEvent>>().Instance(listener));
            var dispatcher = new ContainerDomainEventDispatcher(container, LogManager.GetLogger(typeof(DomainEventDispatcherTests)), Telemetry.Null);
            var handled = new List<TestEvent>();
            var first = new TestEvent();
            var second = new TestEvent();

            // Register returns a disposable, and leaving the using block ends the subscription, so
            // the second event reaches only the container listener.
            using (dispatcher.Register<TestEvent>(handled.Add))
            {
                dispatcher.Raise(first);
            }
            dispatcher.Raise(second);

            // The order is checked too: the listener must hold first and then second, while the
            // delegate's list holds first alone.
            Assert.Equal(new[] { first, second }, listener.Received);
            Assert.Equal(new[] { first }, handled);
        }

        public class TestEvent : DomainEvent
        {
        }

        public class RecordingListener : IDomainEventListener<TestEvent>
        {
            public List<TestEvent> Received { get; } = new List<TestEvent>();

            public void Notify(TestEvent args)
            {
                Received.Add(args);
            }
        }
    }
}
