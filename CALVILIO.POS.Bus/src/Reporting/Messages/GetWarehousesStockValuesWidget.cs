/*
 * Pairs a request that has no fields with a response that lists stock values as an array of
 * WarehouseStockValueWidgetDTO. The array starts empty, so it is not null on a new response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWarehousesStockValuesWidgetRequest : AbstractMessage
    {
    }

    [TypeScriptMessage]
    public class GetWarehousesStockValuesWidgetResponse : AbstractMessage
    {
        public GetWarehousesStockValuesWidgetResponse()
        {
            Values = new WarehouseStockValueWidgetDTO[] { };
        }

        public WarehouseStockValueWidgetDTO[] Values { get; set; }
    }
}
