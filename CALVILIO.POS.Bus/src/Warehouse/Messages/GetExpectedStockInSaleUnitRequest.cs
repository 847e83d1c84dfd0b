/*
 * Bus request naming a product, a date and a warehouse; both ids default to 0 and the date to
 * DateTime.MinValue until a caller sets them.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetExpectedStockInSaleUnitRequest : AbstractMessage
{
    public GetExpectedStockInSaleUnitRequest()
    {
        this.ProductId = 0;
        this.Date = DateTime.MinValue;
        this.WarehouseId = 0;
    }

    public int ProductId { get; set; }
    public DateTime Date { get; set; }
    public int WarehouseId { get; set; }
}
