using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class StartEmailingRequest : AbstractMessage
{
    public StartEmailingRequest()
    {
        // EmailingId 0 and an empty CustomerIds are the unset state, and neither is null.
        EmailingId = 0;
        CustomerIds = [];
    }

    /// <summary>
    /// Gets or sets the value of EmailingId.
    /// </summary>
    public int EmailingId { get; set; }

    /// <summary>
    /// Gets or sets the value of CustomerIds.
    /// </summary>
    public int[] CustomerIds { get; set; }
}

[TypeScriptMessage]
public class StartEmailingResponse : AbstractMessage
{
}
