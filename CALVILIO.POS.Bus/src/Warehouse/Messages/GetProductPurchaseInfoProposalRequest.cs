/*
 * Bus request naming a warehouse, a supplier and a product plus a date, a flag and a reference
 * text; the constructor sets the ids to 0, the date to DateTime.MinValue, the flag to false and
 * the reference to an empty string.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductPurchaseInfoProposalRequest : AbstractMessage
{
    public GetProductPurchaseInfoProposalRequest()
    {
        this.WarehouseId = 0;
        this.SupplierId = 0;
        this.ProductId = 0;
        this.Date = DateTime.MinValue;
        this.OnlyUnitsWithPurchaseCondition = false;
        this.Reference = "";
    }

    public int WarehouseId { get; set; }
    public int SupplierId { get; set; }
    public int ProductId { get; set; }
    public DateTime Date { get; set; }
    public bool OnlyUnitsWithPurchaseCondition { get; set; }
    public string Reference { get; set; }
}
