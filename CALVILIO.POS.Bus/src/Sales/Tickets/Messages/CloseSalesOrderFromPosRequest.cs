/*
 * Request naming a sales order, with InvoiceParamsFromPosDTO, as the POS-side counterpart of the
 * admin close request. Params starts as a new, non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CloseSalesOrderFromPosRequest: AbstractMessage
    {
        public CloseSalesOrderFromPosRequest()
        {
            this.OrderId = 1;
            this.Params = new InvoiceParamsFromPosDTO();
        }

        public int OrderId { get; set; }
        public InvoiceParamsFromPosDTO Params { get; set; }
    }
}
