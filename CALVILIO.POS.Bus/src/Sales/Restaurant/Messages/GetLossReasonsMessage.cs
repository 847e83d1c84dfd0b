/*
 * Request/response pair for the list of loss reasons. The request has no fields, and the response
 * returns strings in an array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetLossReasonsRequest : AbstractMessage
{
    public GetLossReasonsRequest() { }
}

[TypeScriptMessage]
public class GetLossReasonsResponse : AbstractMessage
{
    public GetLossReasonsResponse()
    {
        Reasons = new string[] { };
    }

    public string[] Reasons { get; set; }
}
