/*
 * Request message naming an invoice by id, which defaults to 0. It also carries a
 * ReopenInvoiceParamsFromPosDTO that the constructor fills with a default instance instead of
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ReopenInvoiceFromPosRequest : AbstractMessage
    {
        public ReopenInvoiceFromPosRequest()
        {
            InvoiceId = 0;
            Params = new ReopenInvoiceParamsFromPosDTO();
        }

        public int InvoiceId { get; set; }
        public ReopenInvoiceParamsFromPosDTO Params { get; set; }
    }
}
