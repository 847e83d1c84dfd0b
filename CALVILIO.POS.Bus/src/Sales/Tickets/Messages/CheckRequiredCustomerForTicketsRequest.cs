/*
 * Request covering several tickets at once through TicketIds, with a NewPayments array. Both
 * arrays start empty, so an unset request names no tickets and no payments.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CheckRequiredCustomerForTicketsRequest : AbstractMessage
    {
        public CheckRequiredCustomerForTicketsRequest()
        {
            this.TicketIds = new int[0];
            this.NewPayments = new PaymentDTO[0];
        }

        public int[] TicketIds { get; set; }
        public PaymentDTO[] NewPayments { get; set; }
    }
}
