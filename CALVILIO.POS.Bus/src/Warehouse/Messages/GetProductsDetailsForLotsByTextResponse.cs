/*
 * Bus response listing product-details-for-traceability DTOs, the array form of the by-id reply,
 * started empty by the constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductsDetailsForLotsByTextResponse : AbstractMessage
{
    public GetProductsDetailsForLotsByTextResponse()
    {
        this.Products = [];
    }

    public ProductDetailsForTraceabilityDTO[] Products { get; set; }
}
