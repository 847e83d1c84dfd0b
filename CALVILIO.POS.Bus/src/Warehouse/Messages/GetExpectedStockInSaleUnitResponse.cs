/*
 * Bus response carrying one decimal stock figure, 0 by default, so an untouched reply reads as
 * zero stock.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetExpectedStockInSaleUnitResponse : AbstractMessage
{
    public GetExpectedStockInSaleUnitResponse()
    {
        this.Stock = 0;
    }

    public decimal Stock { get; set; }
}
