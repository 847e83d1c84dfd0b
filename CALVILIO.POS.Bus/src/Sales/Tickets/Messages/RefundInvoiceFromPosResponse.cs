/*
 * Response message returning a SaleDTO. The constructor sets it to a default instance, so Sale is
 * not null on construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RefundInvoiceFromPosResponse : AbstractMessage
    {
        public RefundInvoiceFromPosResponse()
        {
            Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
