/*
 * Bus response wrapping one product details DTO from the SystemManagement namespace, built as a
 * default instance in the constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductDetailsInPosResponse : AbstractMessage
{
    public GetProductDetailsInPosResponse()
    {
        this.Details = new ProductDetailsDTO();
    }

    public ProductDetailsDTO Details { get; set; }
}
