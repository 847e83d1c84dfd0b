using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    /// <summary>
    /// Wraps another bus: each message passes BeforeProcess, then the inner bus, then
    /// AfterProcess with the inner bus's response, which is what the caller receives.
    /// </summary>
    public abstract class BusDecorator : IBus
    {
        protected BusDecorator(IBus inner)
        {
            InnerBus = inner;
        }

        protected IBus InnerBus { get; }

        public AbstractMessage Process(AbstractMessage message)
        {
            BeforeProcess(ref message);
            var response = InnerBus.Process(message);
            AfterProcess(message, ref response);
            return response;
        }

        protected virtual void BeforeProcess(ref AbstractMessage request)
        {
        }

        protected virtual void AfterProcess(AbstractMessage request, ref AbstractMessage response)
        {
        }
    }
}
