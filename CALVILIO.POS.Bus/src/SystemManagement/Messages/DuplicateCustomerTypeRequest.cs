/*
 * Asks to copy the customer type named by Id; the overridden Id starts at 0 until set.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCustomerType
[TypeScriptMessage]
public class DuplicateCustomerTypeRequest : DuplicateRequest<CustomerTypeForEditionDTO>
{
    public DuplicateCustomerTypeRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
