/*
 * Requests a new customer; the class only binds CreateRequest to the customer edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCustomer
[TypeScriptMessage]
public class CreateCustomerRequest : CreateRequest<CustomerForEditionDTO>
{
    public CreateCustomerRequest() : base()
    {
    }
}
#endregion
