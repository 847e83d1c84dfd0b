/*
 * Asks to edit the customer named by Id, overridden here and starting at 0, on top of EditRequest.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCustomer
[TypeScriptMessage]
public class EditCustomerRequest : EditRequest<CustomerForEditionDTO>
{
    public EditCustomerRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
