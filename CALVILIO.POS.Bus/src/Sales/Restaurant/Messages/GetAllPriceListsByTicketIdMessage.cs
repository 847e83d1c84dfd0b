/*
 * Request/response pair that lists the price lists for one ticket id, which defaults to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetAllPriceListsByTicketIdRequest : AbstractMessage
{
    public GetAllPriceListsByTicketIdRequest()
    {
        TicketId = 0;
    }

    public int TicketId { get; set; }
}

[TypeScriptMessage]
public class GetAllPriceListsByTicketIdResponse : AbstractMessage
{
    public GetAllPriceListsByTicketIdResponse() {
        // The collection expression gives an empty array, like the new T[] { } form used in other
        // messages.
        PriceLists = [];
    }

    public PriceListDTO[] PriceLists { get; set; }
}
