using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to edit a customer type.
/// </summary>
[TypeScriptMessage]
public class EditCustomerTypeRequest : EditRequest<CustomerTypeForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EditCustomerTypeRequest"/> class with default values.
    /// </summary>
    public EditCustomerTypeRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }

    /// <summary>
    /// Id of the customer type to edit
    /// </summary>
    public override int Id { get; set; }
}
