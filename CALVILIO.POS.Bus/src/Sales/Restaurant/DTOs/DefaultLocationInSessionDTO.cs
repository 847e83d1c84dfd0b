/*
 * Tells a session which location to use by default, whether to go there, and what to do when a
 * location is selected.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class DefaultLocationInSessionDTO
    {
        public DefaultLocationInSessionDTO()
        {
            GoToDefaultLocation = false;
            Location = new TicketLocationDTO();
            // With the default action, selecting a location loads the ticket already open there,
            // or creates a new ticket if none is open.
            OnSelectLocationAction = OnSelectLocationAction.LoadOpenedOrCreateNewTicket;
        }

        /// <summary>
        /// Indica si se ha de mover el ticket hacia la localización
        /// </summary>
        public bool GoToDefaultLocation { get; set; }

        public TicketLocationDTO Location { get; set; }

        public OnSelectLocationAction OnSelectLocationAction { get; set; }
    }
}
