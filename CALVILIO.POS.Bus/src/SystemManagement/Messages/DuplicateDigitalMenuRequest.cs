using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Id defaults to zero, so the caller must set the menu to copy before sending.
/// </summary>
[TypeScriptMessage]
public class DuplicateDigitalMenuRequest : DuplicateRequest<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DuplicateDigitalMenuRequest"/> class with default values.
    /// </summary>
    public DuplicateDigitalMenuRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the digital menu to duplicate, overridden so it is concrete here.
    /// </summary>
    public override int Id { get; set; }
}
