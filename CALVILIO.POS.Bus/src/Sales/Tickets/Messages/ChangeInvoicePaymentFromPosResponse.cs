/*
 * Response returning a SaleDTO, created empty so Sale starts non-null. Unlike the admin response,
 * this one carries data back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeInvoicePaymentFromPosResponse : AbstractMessage
    {
        public ChangeInvoicePaymentFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }
        public SaleDTO Sale { get; set; }
    }
}
