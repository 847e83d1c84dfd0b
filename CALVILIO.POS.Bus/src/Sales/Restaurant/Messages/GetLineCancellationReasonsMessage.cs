/*
 * Request/response pair for the list of line cancellation reasons. The request has no fields, and
 * the reasons come back as plain strings in an array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetLineCancellationReasonsRequest : AbstractMessage
{
    public GetLineCancellationReasonsRequest() { }
}

[TypeScriptMessage]
public class GetLineCancellationReasonsResponse : AbstractMessage
{
    public GetLineCancellationReasonsResponse()
    {
        Reasons = new string[] { };
    }

    public string[] Reasons { get; set; }
}
