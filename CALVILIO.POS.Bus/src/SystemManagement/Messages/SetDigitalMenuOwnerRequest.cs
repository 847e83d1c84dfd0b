using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to set the currently logged-in user as the digital menu owner
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class SetDigitalMenuOwnerRequest : AbstractMessage
{
    /// <summary>
    /// Data defaults to an empty DTO; the sender supplies the menu to take over.
    /// </summary>
    public SetDigitalMenuOwnerRequest()
    {
        Data = new DigitalMenuForEditionDTO();
    }
    
    /// <summary>
    /// Menu whose owner is to be set to the current user.
    /// </summary>
    public DigitalMenuForEditionDTO Data { get; set; }
}
