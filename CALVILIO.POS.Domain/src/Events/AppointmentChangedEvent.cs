/*
 * A domain event that carries the appointment it was raised for; the private setter fixes that
 * reference once the event is constructed.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when an appointment changes.
    /// </summary>
    public class AppointmentChangedEvent : DomainEvent
    {
        public AppointmentChangedEvent(Appointment appointment)
        {
            this.Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }
}
