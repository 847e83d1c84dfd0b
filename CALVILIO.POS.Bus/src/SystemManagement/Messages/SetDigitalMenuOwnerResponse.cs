using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the result of setting the digital menu owner.
/// </summary>
[TypeScriptMessage]
public class SetDigitalMenuOwnerResponse : AbstractMessage
{
    /// <summary>
    /// Defaults describe an unsuccessful result until the handler reports otherwise, with empty
    /// strings rather than nulls.
    /// </summary>
    public SetDigitalMenuOwnerResponse()
    {
        Success = false;
        ErrorMsg = "";
        // Empty DTO so callers can read Data even when the assignment failed.
        Data = new DigitalMenuForEditionDTO();
    }
    
    /// <summary>
    /// Indicates whether the owner assignment was successful.
    /// </summary>
    public bool Success { get; set; }
    
    /// <summary>
    /// Error message if the owner assignment failed
    /// </summary>
    public string ErrorMsg { get; set; }
    
    /// <summary>
    /// Updated digital menu data with the new owner
    /// </summary>
    public DigitalMenuForEditionDTO Data { get; set; }
}
