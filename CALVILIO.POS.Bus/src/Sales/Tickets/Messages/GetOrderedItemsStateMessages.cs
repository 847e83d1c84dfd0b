/*
 * Request and response pair. The request lists ticket ids and the response returns an array of
 * OrderedItemsStateDTO, which comes from the Restaurant DTO namespace.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetOrderedItemsStateRequest : AbstractMessage
    {
        public GetOrderedItemsStateRequest()
        {
            // Zero-length by default, so a request sent without ids names no tickets instead of
            // holding null.
            this.TicketIds = new int[0];
        }

        public int[] TicketIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetOrderedItemsStateResponse : AbstractMessage
    {
        public GetOrderedItemsStateResponse()
        {
            // OrdersState starts empty, so a reader iterating an unfilled response sees no items.
            this.OrdersState = new OrderedItemsStateDTO[0];
        }

        public OrderedItemsStateDTO[] OrdersState { get; set; }
    }
}
