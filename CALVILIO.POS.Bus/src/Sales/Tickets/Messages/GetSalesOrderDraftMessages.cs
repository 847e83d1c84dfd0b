/*
 * Request and response pair. The request names a ticket by integer id and the response carries a
 * SalesOrderDraftDTO.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetSalesOrderDraftRequest : AbstractMessage
    {
        public GetSalesOrderDraftRequest()
        {
            // TicketId starts at 0 until the sender sets it.
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderDraftResponse : AbstractMessage
    {
        public GetSalesOrderDraftResponse()
        {
            // Draft is created empty, so it is non-null on a new response until replaced.
            Draft = new SalesOrderDraftDTO();
        }

        public SalesOrderDraftDTO Draft { get; set; }
    }
}
