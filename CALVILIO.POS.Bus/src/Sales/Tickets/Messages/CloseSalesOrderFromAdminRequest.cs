/*
 * Request naming a sales order, with InvoiceParamsFromAdminDTO, the same params type
 * ChangeInvoicePaymentFromAdminRequest uses. OrderId starts at 0 and Params starts as a new
 * instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CloseSalesOrderFromAdminRequest: AbstractMessage
    {
        public CloseSalesOrderFromAdminRequest()
        {
            this.OrderId = 0;
            this.Params = new InvoiceParamsFromAdminDTO();
        }

        public int OrderId { get; set; }
        public InvoiceParamsFromAdminDTO Params { get; set; }
    }
}
