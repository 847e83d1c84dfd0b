/*
 * Request/response pair that looks up a customer by phone number, sent as a string that starts
 * empty. The response returns the customer as an editable DTO from the SystemManagement namespace.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetCustomerByPhoneRequest : AbstractMessage
{
    public GetCustomerByPhoneRequest()
    {
        Phone = "";
    }

    public string Phone { get; set; }
}

[TypeScriptMessage]
public class GetCustomerByPhoneResponse : AbstractMessage
{
    public GetCustomerByPhoneResponse()
    {
        Customer = new CustomerForEditionDTO();
    }
    
    public CustomerForEditionDTO Customer { get; set; }
}
