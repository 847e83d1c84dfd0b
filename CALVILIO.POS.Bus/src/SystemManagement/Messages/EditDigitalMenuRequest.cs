using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Id defaults to zero; the caller sets the menu to load for editing.
/// </summary>
[TypeScriptMessage]
public class EditDigitalMenuRequest : EditRequest<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EditDigitalMenuRequest"/> class with default values.
    /// </summary>
    public EditDigitalMenuRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the digital menu to open for editing.
    /// </summary>
    public override int Id { get; set; }
}
