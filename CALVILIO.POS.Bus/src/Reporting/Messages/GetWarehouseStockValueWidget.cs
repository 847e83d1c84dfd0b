/*
 * Requests the stock value details of one warehouse, chosen by WarehouseId, and returns them as
 * one WarehouseStockValueDetailsWidgetDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWarehouseStockValueWidgetRequest : AbstractMessage
    {
        public GetWarehouseStockValueWidgetRequest()
        {
            // As an int, WarehouseId cannot be null; 0 is what the request carries when no id is
            // set.
            WarehouseId = 0;
        }

        public int WarehouseId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWarehouseStockValueWidgetResponse : AbstractMessage
    {
        public GetWarehouseStockValueWidgetResponse()
        {
            Details = new WarehouseStockValueDetailsWidgetDTO();
        }

        public WarehouseStockValueDetailsWidgetDTO Details { get; set; }
    }
}
