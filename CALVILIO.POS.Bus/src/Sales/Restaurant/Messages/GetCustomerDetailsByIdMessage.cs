/*
 * Request/response pair that fetches customer details by integer customer id, which defaults to 0.
 * The response carries the same CustomerDetailsDTO type that the card-number lookup returns.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetCustomerDetailsByIdRequest : AbstractMessage
{
    public GetCustomerDetailsByIdRequest()
    {
        CustomerId = 0;
    }

    public int CustomerId { get; set; }
}

[TypeScriptMessage]
public class GetCustomerDetailsByIdResponse : AbstractMessage
{
    public GetCustomerDetailsByIdResponse()
    {
        Customer = new CustomerDetailsDTO();
    }

    public CustomerDetailsDTO Customer { get; set; }
}
