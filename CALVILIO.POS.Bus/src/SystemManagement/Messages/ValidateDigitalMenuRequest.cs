using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to validate a digital menu before saving.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class ValidateDigitalMenuRequest : ValidateRequest<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO; the sender replaces it with the menu to check.
    /// </summary>
    public ValidateDigitalMenuRequest()
    {
        Data = new DigitalMenuForEditionDTO();
    }
    
    /// <summary>
    /// Menu to validate, overridden so the payload type is concrete.
    /// </summary>
    public override DigitalMenuForEditionDTO Data { get; set; }
}
