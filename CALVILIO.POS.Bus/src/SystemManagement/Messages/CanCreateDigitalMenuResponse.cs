using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response indicating whether the operator can create a new Smart Menu.
/// </summary>
[TypeScriptMessage]
public class CanCreateDigitalMenuResponse : AbstractMessage
{
    /// <summary>
    /// Defaults deny creation, so a response the handler leaves unset never allows it.
    /// </summary>
    public CanCreateDigitalMenuResponse()
    {
        CanCreate = false;
        // Empty rather than null so it can be displayed without a check.
        Reason = string.Empty;
    }

    /// <summary>
    /// Indicates whether a new Smart Menu can be created.
    /// </summary>
    public bool CanCreate { get; set; }

    /// <summary>
    /// Reason why a new Smart Menu cannot be created.
    /// </summary>
    public string Reason { get; set; }
}
