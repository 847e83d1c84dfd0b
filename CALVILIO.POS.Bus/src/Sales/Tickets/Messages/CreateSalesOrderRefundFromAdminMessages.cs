/*
 * Request and response pair. The request names a sales order by integer id and carries an
 * InvoiceParamsFromAdminDTO. The response adds no members of its own.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateSalesOrderRefundFromAdminRequest : AbstractMessage
    {
        public CreateSalesOrderRefundFromAdminRequest()
        {
            // SalesOrderId starts at 0 and Params as an empty DTO; the sender overwrites both with
            // real values.
            this.SalesOrderId = 0;
            this.Params = new InvoiceParamsFromAdminDTO();
        }

        public InvoiceParamsFromAdminDTO Params { get; set; }

        public int SalesOrderId { get; set; }
    }

    [TypeScriptMessage]
    public class CreateSalesOrderRefundFromAdminResponse : AbstractMessage
    {
        public CreateSalesOrderRefundFromAdminResponse()
        {
        }
    }
}
