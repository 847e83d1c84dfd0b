/*
 * Request to save a digital menu, sending its DigitalMenuForEditionDTO through the SaveRequest
 * base.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to save a digital menu.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class SaveDigitalMenuRequest : SaveRequest<DigitalMenuForEditionDTO>
{
    public SaveDigitalMenuRequest()
    {
        // Data starts as an empty DTO, so a new request never has a null Data.
        Data = new DigitalMenuForEditionDTO();
    }
    
    public override DigitalMenuForEditionDTO Data { get; set; }
}
