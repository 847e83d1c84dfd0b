/*
 * Bus request naming a warehouse, a supplier and a date plus an array of product-unit DTOs; ids
 * default to 0, the date to DateTime.MinValue and the array to empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetPriceProposalRequest : AbstractMessage
{
    public GetPriceProposalRequest()
    {
        this.WarehouseId = 0;
        this.SupplierId = 0;
        this.Date = DateTime.MinValue;
        this.ProductsUnit = [];
    }

    public int WarehouseId { get; set; }
    public int SupplierId { get; set; }
    public DateTime Date { get; set; }
    public ProductUnitDTO[] ProductsUnit { get; set; }
}
