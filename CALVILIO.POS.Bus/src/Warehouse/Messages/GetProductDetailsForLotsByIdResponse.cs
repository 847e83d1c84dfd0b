/*
 * Bus response holding one product-details-for-traceability DTO, created as a default instance so
 * Product starts non-null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductDetailsForLotsByIdResponse : AbstractMessage
{
    public GetProductDetailsForLotsByIdResponse()
    {
        this.Product = new ProductDetailsForTraceabilityDTO();
    }

    public ProductDetailsForTraceabilityDTO Product { get; set; }
}
