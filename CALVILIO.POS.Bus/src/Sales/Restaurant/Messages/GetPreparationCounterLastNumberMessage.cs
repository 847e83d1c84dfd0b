/*
 * Request/response pair that reads the preparation counter's last number. The request has no
 * fields, and the response's integer LastNumber starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPreparationCounterLastNumberRequest : AbstractMessage
{
    public GetPreparationCounterLastNumberRequest() { }
}

[TypeScriptMessage]
public class GetPreparationCounterLastNumberResponse : AbstractMessage
{
    public GetPreparationCounterLastNumberResponse()
    {
        LastNumber = 0;
    }

    public int LastNumber { get; set; }
}
