/*
 * Request and response pair. The request names a ticket by id and carries a
 * SalesOrderParamsFromTakeOutDTO. The response returns a SaleDTO. Each constructor creates its DTO
 * empty, so no member starts null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class EndTakeOutOrderRequest : AbstractMessage
    {
        public EndTakeOutOrderRequest()
        {
            this.TicketId = 0;
            // Params starts empty, so its fields can be filled directly after construction.
            this.Params = new SalesOrderParamsFromTakeOutDTO();
        }

        public int TicketId { get; set; }

        public SalesOrderParamsFromTakeOutDTO Params { get; set; }
    }

    [TypeScriptMessage]
    public class EndTakeOutOrderResponse : AbstractMessage
    {
        public EndTakeOutOrderResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
