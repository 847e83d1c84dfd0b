/*
 * Bus response returning stock-control detail DTOs for products, with the Products array started
 * empty by the constructor rather than null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class FindProductsForStockControlByIdsResponse : AbstractMessage
{
    public FindProductsForStockControlByIdsResponse()
    {
        this.Products = [];
    }

    public ProductDetailsForStockControlDTO[] Products { get; set; }
}
