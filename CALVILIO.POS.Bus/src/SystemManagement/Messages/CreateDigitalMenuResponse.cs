using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to create a new digital menu.
/// </summary>
[TypeScriptMessage]
public class CreateDigitalMenuResponse : CreateResponse<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Data starts as an empty edition DTO so the response is never sent with a null payload.
    /// </summary>
    public CreateDigitalMenuResponse()
    {
        Data = new DigitalMenuForEditionDTO();
    }
    
    /// <summary>
    /// Overridden so the payload type is concrete for message generation.
    /// </summary>
    public override DigitalMenuForEditionDTO Data { get; set; }
}
