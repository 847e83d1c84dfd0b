/*
 * Returns customer types as a list DTO array; All is the shared empty array until the sender fills
 * it, so it is not null on construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCustomerTypes
[TypeScriptMessage]
public class GetAllCustomerTypesResponse : GetAllResponse<CustomerTypeInListDTO>
{
    public GetAllCustomerTypesResponse() : base()
    {
        All = Array.Empty<CustomerTypeInListDTO>();
    }

    public override CustomerTypeInListDTO[] All { get; set; }
}
#endregion
