/*
 * Request/response pair that lists offers for one ticket id, which defaults to 0. Offers come back
 * as OfferInListDTO summaries in an array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetOffersRequest : AbstractMessage
{
    public GetOffersRequest()
    {
        TicketId = 0;
    }
    
    public int TicketId { get; set; }
}

[TypeScriptMessage]
public class GetOffersResponse : AbstractMessage
{
    public GetOffersResponse()
    {
        Offers = new OfferInListDTO[] { };
    }
    
    public OfferInListDTO[] Offers { get; set; }
}
