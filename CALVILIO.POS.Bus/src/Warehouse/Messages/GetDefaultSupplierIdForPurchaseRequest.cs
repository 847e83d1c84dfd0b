/*
 * Bus request naming a product, a warehouse and a start date, all given defaults in the
 * constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetDefaultSupplierIdForPurchaseRequest : AbstractMessage
{
    public GetDefaultSupplierIdForPurchaseRequest()
    {
        this.ProductId = 0;
        this.WarehouseId = 0;
        // Read from SystemTime when the object is built, so an unset FromDate is the day of
        // construction, not DateTime.MinValue.
        this.FromDate = SystemTime.Today();
    }

    public int ProductId { get; set; }
    public int WarehouseId { get; set; }
    public DateTime FromDate { get; set; }
}
