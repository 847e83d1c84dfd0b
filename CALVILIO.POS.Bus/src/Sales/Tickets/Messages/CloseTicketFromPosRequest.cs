/*
 * Request pairing a ticket id with InvoiceParamsFromPosDTO, the params type the POS sales order
 * close also takes. The defaults are a new Params and ticket 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CloseTicketFromPosRequest : AbstractMessage
    {
        public CloseTicketFromPosRequest()
        {
            this.Params = new InvoiceParamsFromPosDTO();
            this.TicketId = 0;
        }

        public InvoiceParamsFromPosDTO Params { get; set; }

        public int TicketId { get; set; }
    }
}
