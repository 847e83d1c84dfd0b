/*
 * Bus request naming a sale format id and a sale center id, both defaulted to 0 by the
 * constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductDetailsInPosRequest : AbstractMessage
{
    public GetProductDetailsInPosRequest()
    {
        this.SaleFormatId = 0;
        this.SaleCenterId = 0;
    }

    public int SaleFormatId { get; set; }
    public int SaleCenterId { get; set; }
}
