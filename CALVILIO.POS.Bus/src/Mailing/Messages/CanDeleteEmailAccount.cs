using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

/// <summary>
/// Id starts at 0 until the caller sets it.
/// </summary>
[TypeScriptMessage]
public class CanDeleteEmailAccountRequest : AbstractMessage
{
    public CanDeleteEmailAccountRequest()
    {
        Id = 0;
    }

    /// <summary>
    /// Gets or sets the value of Id.
    /// </summary>
    public int Id { get; set; }
}

[TypeScriptMessage]
public class CanDeleteEmailAccountResponse : AbstractMessage
{
    /// <summary>
    /// Starts false, so a response left unset reads as not deletable.
    /// </summary>
    public CanDeleteEmailAccountResponse()
    {
        CanBeDeleted = false;
    }

    /// <summary>
    /// Gets or sets the value of CanBeDeleted.
    /// </summary>
    public bool CanBeDeleted { get; set; }
}
