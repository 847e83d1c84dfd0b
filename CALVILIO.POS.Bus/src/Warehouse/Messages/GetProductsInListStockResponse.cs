/*
 * Bus response listing product-in-list stock DTOs under Stocks, an array started empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductsInListStockResponse : AbstractMessage
{
    public GetProductsInListStockResponse()
    {
        this.Stocks = [];
    }

    public ProductInListStockDTO[] Stocks { get; set; }
}
