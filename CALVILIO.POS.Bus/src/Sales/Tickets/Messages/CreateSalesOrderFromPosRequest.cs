/*
 * Request that names a ticket by id and carries a SalesOrderParamsFromPosDTO. TicketId defaults to
 * 0 and Params to an empty DTO.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateSalesOrderFromPosRequest : AbstractMessage
    {
        public CreateSalesOrderFromPosRequest()
        {
            this.TicketId = 0;
            this.Params = new SalesOrderParamsFromPosDTO();
        }

        public int TicketId { get; set; }

        public SalesOrderParamsFromPosDTO Params { get; set; }
    }
}
