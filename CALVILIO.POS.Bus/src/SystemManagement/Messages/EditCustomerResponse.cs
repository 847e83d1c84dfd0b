/*
 * Returns the edited customer as its edition DTO; the overridden Data starts as an empty DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCustomer
[TypeScriptMessage]
public class EditCustomerResponse : EditResponse<CustomerForEditionDTO>
{
    public EditCustomerResponse() : base()
    {
        Data = new();
    }

    public override CustomerForEditionDTO Data { get; set; }
}
#endregion
