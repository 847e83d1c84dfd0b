/*
 * Request/response pair that fetches a buyer customer by integer id, which defaults to 0. The
 * response constructor creates an empty customer DTO, so the property is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetBuyerCustomerByIdRequest : AbstractMessage
{
    public GetBuyerCustomerByIdRequest()
    {
        Id = 0;
    }

    public int Id { get; set; }
}

[TypeScriptMessage]
public class GetBuyerCustomerByIdResponse : AbstractMessage
{
    public GetBuyerCustomerByIdResponse()
    {
        Customer = new BuyerCustomerDTO();
    }

    public BuyerCustomerDTO Customer { get; set; }
}
