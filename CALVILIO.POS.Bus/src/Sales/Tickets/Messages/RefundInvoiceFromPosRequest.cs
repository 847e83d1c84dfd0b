/*
 * Request message that combines an invoice id, defaulting to 0, with an InvoiceParamsFromPosDTO.
 * The constructor fills the parameters object with a default instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RefundInvoiceFromPosRequest : AbstractMessage
    {
        public RefundInvoiceFromPosRequest()
        {
            InvoiceId = 0;
            Params = new InvoiceParamsFromPosDTO();
        }

        public int InvoiceId { get; set; }
        public InvoiceParamsFromPosDTO Params { get; set; }
    }
}
