/*
 * Returns the created customer as its edition DTO; the overridden Data begins as an empty DTO
 * rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCustomer
[TypeScriptMessage]
public class CreateCustomerResponse : CreateResponse<CustomerForEditionDTO>
{
    public CreateCustomerResponse() : base()
    {
        Data = new();
    }

    public override CustomerForEditionDTO Data { get; set; }
}
#endregion
