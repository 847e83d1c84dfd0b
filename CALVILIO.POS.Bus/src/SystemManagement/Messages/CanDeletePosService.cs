using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Checks if a POS can be deleted or not
/// </summary>
[TypeScriptMessage]
public class CanDeletePosRequest : AbstractMessage {
    /// <summary>
    /// Request constructor
    /// </summary>
    public CanDeletePosRequest() : base()
    {
        // Zero is the unset default; it must be set to the POS to check.
        Id = 0;
    }

    /// <summary>
    /// POS Id to check
    /// </summary>
    [TypeScriptMessage]
    public int Id { get; set; }
}

/// <summary>
/// Checks if a POS can be deleted or not Response
/// </summary>
[TypeScriptMessage]
public class CanDeletePosResponse : AbstractMessage
{
    /// <summary>
    /// Constructs the response
    /// </summary>
    public CanDeletePosResponse() : base()
    {
        // Defaults to false, so deletion stays refused unless the handler explicitly sets true.
        CanBeDeleted = false;
    }

    /// <summary>
    /// True if the POS can be deleted
    /// </summary>
    [TypeScriptMessage]
    public bool CanBeDeleted { get; set; }
}
