/*
 * Request/response pair that returns a customer's addresses by customer id. Unlike most messages
 * here, neither class has the TypeScriptMessage attribute, and the response holds one addresses
 * DTO rather than an array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

public class GetCustomerAddressesRequest : AbstractMessage
{
    public GetCustomerAddressesRequest()
    {
        CustomerId = 0;
    }

    public int CustomerId { get; set; }
}

public class GetCustomerAddressesResponse : AbstractMessage
{
    public GetCustomerAddressesResponse()
    {
        Addresses = new CustomerAddressesDTO();
    }

    public CustomerAddressesDTO Addresses { get; set; }
}
