using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Apertura de día del TPV maestro. Un TPV esclavo no lanza este evento nunca, la apertura de un
    /// esclavo la lanzará su TPV master cuando esta se produzca.
    /// La existencia de este evento puede usarse para detectar la primera apertura del día.
    /// </summary>
    public class DayOpenedEvent : DomainEvent
    {
        private readonly PosBase originPos;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="DayOpenedEvent"/>
        /// </summary>
        /// <param name="originPos">TPV de origen (siempre un TPV maestro).</param>
        public DayOpenedEvent(PosBase originPos)
        {
            // The event can only be created for a terminal whose day is already open, so OpenDate
            // is expected to have a value.
            Check.Require(originPos.IsDayOpened, "El día del TPV de origen debe estar abierto");            
            this.originPos = originPos;
        }

        /// <summary>
        /// Gets <see cref="PosBase"/> de origen, siempre un TPV maestro.
        /// </summary>
        public PosBase OriginPos
        {
            // All other properties read the terminal's live state on each access rather than a
            // snapshot taken at construction. They reflect later changes to originPos.
            get { return this.originPos; }
        }

        /// <summary>
        /// Gets Día de caja.
        /// </summary>
        public DateTime BusinessDay
        {
            get { return this.originPos.GetBusinessDay(); }
        }

        /// <summary>
        /// Gets Usuario que ha abierto la caja.
        /// </summary>
        public User OpenerUser
        {
            get { return this.originPos.OpenerUser; }
        }

        /// <summary>
        /// Gets Fecha de apertura de la caja.
        /// </summary>
        public DateTime OpenDate
        {
            // Throws if OpenDate has no value at read time, for example after the day has been
            // closed again.
            get { return this.originPos.OpenDate.Value; }
        }

        public Workplace Workplace
        {
            get { return this.originPos.Workplace; }
        }
    }
}
