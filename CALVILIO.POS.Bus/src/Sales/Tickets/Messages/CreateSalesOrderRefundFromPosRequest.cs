/*
 * Request naming a sales order by integer id with an InvoiceParamsFromPosDTO. The constructor
 * defaults the id to 0 and creates the params empty.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateSalesOrderRefundFromPosRequest : AbstractMessage
    {
        public CreateSalesOrderRefundFromPosRequest()
        {
            this.SalesOrderId = 0;
            // Params starts as an empty DTO so its members can be set directly.
            this.Params = new InvoiceParamsFromPosDTO();
        }

        public InvoiceParamsFromPosDTO Params { get; set; }

        public int SalesOrderId { get; set; }
    }
}
