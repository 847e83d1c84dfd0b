/*
 * Asks to copy the customer named by Id, which is overridden here and starts at 0.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCustomer
[TypeScriptMessage]
public class DuplicateCustomerRequest : DuplicateRequest<CustomerForEditionDTO>
{
    public DuplicateCustomerRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
