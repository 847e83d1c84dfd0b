/*
 * Returns customers as a list DTO array; All starts as the shared empty array, so a fresh response
 * has zero items, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCustomers
[TypeScriptMessage]
public class GetAllCustomersResponse : GetAllResponse<CustomerInListDTO>
{
    public GetAllCustomersResponse() : base()
    {
        All = Array.Empty<CustomerInListDTO>();
    }

    public override CustomerInListDTO[] All { get; set; }
}
#endregion
