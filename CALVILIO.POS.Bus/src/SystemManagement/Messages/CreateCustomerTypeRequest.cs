/*
 * Requests a new customer type; all content comes from CreateRequest bound to the customer type
 * edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCustomerType
[TypeScriptMessage]
public class CreateCustomerTypeRequest : CreateRequest<CustomerTypeForEditionDTO>
{
    public CreateCustomerTypeRequest() : base()
    {
    }
}
#endregion
