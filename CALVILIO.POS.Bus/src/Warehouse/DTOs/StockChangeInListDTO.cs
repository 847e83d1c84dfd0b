/*
 * A flat list row for a stock change. It holds the date, reason, type, transfer state, reception
 * date and total cost, plus the source and target warehouses by both id and name.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockChangeInListDTO : IWithIdentity
{
    public StockChangeInListDTO()
    {
        Id = 0;
        // Date defaults to the local time at construction and Type to Transfer; the transfer state
        // takes the enum's zero value.
        Date = DateTime.Now;
        Reason = "";
        Type = StockChangeType.Transfer;
        FromWarehouseId = 0;
        ToWarehouseId = 0;
        FromWarehouseName = "";
        ToWarehouseName = "";
        TransferState = default;
        ReceptionDate = null;
        TotalCostPrice = decimal.Zero;
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public string Reason { get; set; }
    public string FromWarehouseName { get; set; }
    public string ToWarehouseName { get; set; }
    public StockChangeType Type { get; set; }
    public TransferState TransferState { get; set; }
    public DateTime? ReceptionDate { get; set; }
    public decimal TotalCostPrice { get; set; }
    public int FromWarehouseId { get; set; }
    public int ToWarehouseId { get; set; }
}
