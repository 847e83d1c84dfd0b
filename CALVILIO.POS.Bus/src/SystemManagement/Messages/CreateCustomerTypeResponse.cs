/*
 * Returns the created customer type as its edition DTO; the overridden Data is set to an empty DTO
 * on construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCustomerType
[TypeScriptMessage]
public class CreateCustomerTypeResponse : CreateResponse<CustomerTypeForEditionDTO>
{
    public CreateCustomerTypeResponse() : base()
    {
        Data = new();
    }

    public override CustomerTypeForEditionDTO Data { get; set; }
}
#endregion
