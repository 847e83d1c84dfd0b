/*
 * Request/response pair that lists named discounts, selected by a NamedDiscountType (Ticket by
 * default) and a ticket id (0 by default). The response returns NamedDiscountDTO entries in an
 * array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetNamedDiscountsByUserRequest : AbstractMessage
{
    public GetNamedDiscountsByUserRequest()
    {
        Type = NamedDiscountType.Ticket;
        TicketId = 0;
    }

    public NamedDiscountType Type { get; set; }
    public int TicketId { get; set; }
}

[TypeScriptMessage]
public class GetNamedDiscountsByUserResponse : AbstractMessage
{
    public GetNamedDiscountsByUserResponse()
    {
        Discounts = new NamedDiscountDTO[] { };
    }

    public NamedDiscountDTO[] Discounts { get; set; }
}
