using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Blocking message; Id defaults to zero, so the internal customer to delete must be set
/// explicitly.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteInternalCustomerRequest : DeleteRequest<InternalCustomerInListDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteInternalCustomerRequest"/> class with default values.
    /// </summary>
    public DeleteInternalCustomerRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the internal customer to delete.
    /// </summary>
    public override int Id { get; set; }
}
