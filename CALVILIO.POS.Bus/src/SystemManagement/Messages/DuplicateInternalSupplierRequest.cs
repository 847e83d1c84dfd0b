using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Duplicate internal supplier by user
/// </summary>
[TypeScriptMessage]
public class DuplicateInternalSupplierRequest : DuplicateRequest<InternalSupplierForEditionDTO>
{
    /// <summary>
    /// Id defaults to zero, so the caller must set the internal supplier to copy before sending.
    /// </summary>
    public DuplicateInternalSupplierRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }

    /// <summary>
    /// Identifier of the internal supplier to duplicate.
    /// </summary>
    public override int Id { get; set; }
}
