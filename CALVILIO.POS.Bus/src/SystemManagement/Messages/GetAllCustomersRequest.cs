/*
 * Requests the customer list as list DTOs; no members beyond GetAllRequest, flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCustomers
[TypeScriptMessage(IsBlocking = true)]
public class GetAllCustomersRequest : GetAllRequest<CustomerInListDTO>
{
    public GetAllCustomersRequest() : base()
    {
    }
}
#endregion
