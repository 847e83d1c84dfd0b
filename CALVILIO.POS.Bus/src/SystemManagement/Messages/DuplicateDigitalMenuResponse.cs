using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to duplicate a digital menu.
/// </summary>
[TypeScriptMessage]
public class DuplicateDigitalMenuResponse : DuplicateResponse<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO so the copy slot is never null before the handler fills it.
    /// </summary>
    public DuplicateDigitalMenuResponse()
    {
        // Casting for exclude this property of typescript message generation
        Data = new DigitalMenuForEditionDTO();
    }
    
    /// <summary>
    /// Holds the duplicated menu, overridden so its type is concrete.
    /// </summary>
    public override DigitalMenuForEditionDTO Data { get; set; }
}
