/*
 * Request/response pair that looks up customer details by card number, held as a string that
 * starts as string.Empty. The response carries the same details DTO type as the lookup by customer
 * id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetCustomerDetailsByCardNumberRequest : AbstractMessage
{
    public GetCustomerDetailsByCardNumberRequest()
    {
        CardNumber = string.Empty;
    }

    public string CardNumber { get; set; }
}

[TypeScriptMessage]
public class GetCustomerDetailsByCardNumberResponse  : AbstractMessage
{
    public GetCustomerDetailsByCardNumberResponse()
    {
        Customer = new CustomerDetailsDTO();
    }
    
    public CustomerDetailsDTO Customer { get; set; }
}
