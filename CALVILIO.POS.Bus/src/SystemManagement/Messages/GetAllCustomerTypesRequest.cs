/*
 * Requests the customer type list as list DTOs; adds nothing to GetAllRequest and is flagged
 * IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCustomerTypes
[TypeScriptMessage(IsBlocking = true)]
public class GetAllCustomerTypesRequest : GetAllRequest<CustomerTypeInListDTO>
{
    public GetAllCustomerTypesRequest() : base()
    {
    }
}
#endregion
