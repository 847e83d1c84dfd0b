using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Duplicate internal customer by user
/// </summary>
[TypeScriptMessage]
public class DuplicateInternalCustomerRequest : DuplicateRequest<InternalCustomerForEditionDTO>
{
    /// <summary>
    /// Id defaults to zero, so the caller must set the internal customer to copy before sending.
    /// </summary>
    public DuplicateInternalCustomerRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the internal customer to duplicate.
    /// </summary>
    public override int Id { get; set; }
}
