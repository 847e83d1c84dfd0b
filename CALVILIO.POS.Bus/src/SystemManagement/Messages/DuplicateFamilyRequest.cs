using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Id defaults to zero, so the caller must set the family to copy before sending.
/// </summary>
[TypeScriptMessage]
public class DuplicateFamilyRequest : DuplicateRequest<FamilyForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DuplicateFamilyRequest"/> class with default values.
    /// </summary>
    public DuplicateFamilyRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the family to duplicate.
    /// </summary>
    public override int Id { get; set; }
}
