using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when an appointment is deleted.
    /// </summary>
    public class AppointmentDeletedEvent : DomainEvent
    {
        public AppointmentDeletedEvent(Appointment appointment)
        {
            this.Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }
}
