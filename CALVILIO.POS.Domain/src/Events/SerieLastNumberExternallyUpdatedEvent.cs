using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the last number of a serie is set from outside, with the number it had before.
    /// </summary>
    public class SerieLastNumberExternallyUpdatedEvent : DomainEvent
    {
        public SerieLastNumberExternallyUpdatedEvent(Serie serie, int previousLastNumber)
        {
            this.Serie = serie;
            this.PreviousLastNumber = previousLastNumber;
        }

        public Serie Serie { get; private set; }
        public int PreviousLastNumber { get; private set; }
    }
}
