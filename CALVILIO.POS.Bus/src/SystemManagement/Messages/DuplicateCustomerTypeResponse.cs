/*
 * Returns the copied customer type as its edition DTO, the overridden Data starting as an empty
 * DTO rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCustomerType
[TypeScriptMessage]
public class DuplicateCustomerTypeResponse : DuplicateResponse<CustomerTypeForEditionDTO>
{
    public DuplicateCustomerTypeResponse() : base()
    {
        Data = new();
    }

    public override CustomerTypeForEditionDTO Data { get; set; }
}
#endregion
