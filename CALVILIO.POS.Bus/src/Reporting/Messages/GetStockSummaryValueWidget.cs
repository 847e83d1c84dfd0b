/*
 * Request and response messages for the stock value summary widget. An empty request is answered
 * with a StockValueSummaryWidgetDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    /// <summary>
    /// The request declares no members, so there is nothing to set before sending it.
    /// </summary>
    [TypeScriptMessage]
    public class GetStockSummaryValueWidgetRequest : AbstractMessage { }

    [TypeScriptMessage]
    public class GetStockSummaryValueWidgetResponse : AbstractMessage
    {
        public GetStockSummaryValueWidgetResponse()
        {
            Value = new StockValueSummaryWidgetDTO();
        }

        public StockValueSummaryWidgetDTO Value { get; set; }
    }
}
