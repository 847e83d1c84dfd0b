using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// A message for the user raised while a request is handled; the handler attaches it to
    /// whatever response it returns.
    /// </summary>
    public class OutOfBandMessageGeneratedEvent : DomainEvent
    {
        public OutOfBandMessageGeneratedEvent(string message, OutOfBandMessageSeverity severity, bool isBlocking)
        {
            this.Message = message;
            this.Severity = severity;
            this.IsBlocking = isBlocking;
        }

        public string Message { get; }

        public OutOfBandMessageSeverity Severity { get; }

        public bool IsBlocking { get; }
    }
}
