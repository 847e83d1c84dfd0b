using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Id defaults to zero, so the caller must set the customer to load for editing.
/// </summary>
[TypeScriptMessage]
public class EditInternalCustomerRequest : EditRequest<InternalCustomerForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EditInternalCustomerRequest"/> class with default values.
    /// </summary>
    public EditInternalCustomerRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the internal customer to edit.
    /// </summary>
    public override int Id { get; set; }
}
