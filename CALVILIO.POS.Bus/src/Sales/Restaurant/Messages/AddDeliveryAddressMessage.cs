/*
 * Request/response pair that adds a delivery address to a customer. The request carries the
 * customer id and an address DTO, and the response carries no data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class AddDeliveryAddressRequest : AbstractMessage
{
    public AddDeliveryAddressRequest()
    {
        CustomerId = 0;
        Address = new AddressDTO();
    }

    public int CustomerId { get; set; }
    public AddressDTO Address { get; set; }
}

[TypeScriptMessage]
public class AddDeliveryAddressResponse: AbstractMessage
{
    public AddDeliveryAddressResponse()
    { }
}
