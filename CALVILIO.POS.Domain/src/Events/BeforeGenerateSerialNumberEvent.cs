/*
 * Domain event that carries the Serie whose serial number is about to be generated, stored once
 * and exposed read-only.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class BeforeGenerateSerialNumberEvent : DomainEvent
    {
        private readonly Serie serie;

        public BeforeGenerateSerialNumberEvent(Serie serie)
        {
            this.serie = serie;
        }

        public Serie Serie
        {
            get { return this.serie; }
        }
    }
}
