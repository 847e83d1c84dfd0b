using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response for CanEditInternalCustomerRequest
/// </summary>
[TypeScriptMessage]
public class CanEditInternalCustomerResponse : AbstractMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CanEditInternalCustomerResponse"/> class.
    /// </summary>
    public CanEditInternalCustomerResponse()
    {
        // Defaults deny editing, so an unset response never allows it.
        CanBeEdited = false;
        // Empty rather than null so it can be displayed without a check.
        Reason = string.Empty;
    }
    /// <summary>
    /// Indicates if check was successful
    /// </summary>
    public bool CanBeEdited { get; set; }
    /// <summary>
    /// Reason of the check
    /// </summary>
    public string Reason { get; set; }
}
