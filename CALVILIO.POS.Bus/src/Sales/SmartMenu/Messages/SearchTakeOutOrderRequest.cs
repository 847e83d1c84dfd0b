/*
 * Looks up a take-out order by its series text and its number; the series is empty and the number
 * zero until set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

[TypeScriptMessage]
public class SearchTakeOutOrderRequest : AbstractMessage
{
    public SearchTakeOutOrderRequest()
    {
        Serie = string.Empty;
        Number = 0;
    }
    public string Serie { get; set; }
    public int Number { get; set; }
}
