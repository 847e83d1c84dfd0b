/*
 * Returns the copied customer as its edition DTO; the overridden Data starts as an empty DTO
 * rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCustomer
[TypeScriptMessage]
public class DuplicateCustomerResponse : DuplicateResponse<CustomerForEditionDTO>
{
    public DuplicateCustomerResponse() : base()
    {
        Data = new();
    }

    public override CustomerForEditionDTO Data { get; set; }
}
#endregion
