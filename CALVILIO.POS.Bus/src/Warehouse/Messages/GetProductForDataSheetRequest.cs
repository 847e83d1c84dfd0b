/*
 * Bus request naming one product id, defaulted to 0, for a data sheet lookup.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductForDataSheetRequest : AbstractMessage
{
    public GetProductForDataSheetRequest()
    {
        this.ProductId = 0;
    }

    public int ProductId { get; set; }
}
