/*
 * Carries the error message of a printer failure as a domain event.
 */
namespace CALVILIO.POS.Domain.Events
{
    public class PrinterFailedEvent : DomainEvent
    {
        public string ErrorMessage { get; private set; }

        public PrinterFailedEvent(string errorMessage)
        {
            this.ErrorMessage = errorMessage;
        }
    }
}
