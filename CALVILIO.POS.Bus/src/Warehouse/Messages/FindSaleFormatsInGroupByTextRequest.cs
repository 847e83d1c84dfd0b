/*
 * Bus request carrying a search text, which the constructor sets to an empty string rather than
 * null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class FindSaleFormatsInGroupByTextRequest : AbstractMessage
{
    public FindSaleFormatsInGroupByTextRequest()
    {
        this.Text = string.Empty;
    }

    public string Text { get; set; }
}
