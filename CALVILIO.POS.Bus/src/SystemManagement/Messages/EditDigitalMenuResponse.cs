using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to edit a digital menu.
/// </summary>
[TypeScriptMessage]
public class EditDigitalMenuResponse : EditResponse<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO so readers never meet a null menu.
    /// </summary>
    public EditDigitalMenuResponse()
    {
        // Casting for exclude this property of typescript message generation
        Data = new DigitalMenuForEditionDTO();
    }
    
    /// <summary>
    /// Menu loaded for editing, overridden so its type is concrete.
    /// </summary>
    public override DigitalMenuForEditionDTO Data { get; set; }
}
