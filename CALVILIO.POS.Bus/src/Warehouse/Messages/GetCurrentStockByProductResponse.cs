/*
 * Bus response holding current-stock DTOs as an array, which the constructor starts empty rather
 * than null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetCurrentStockByProductResponse : AbstractMessage
{
    public GetCurrentStockByProductResponse()
    {
        this.CurrentStock = [];
    }

    public CurrentStockDTO[] CurrentStock { get; set; }
}
