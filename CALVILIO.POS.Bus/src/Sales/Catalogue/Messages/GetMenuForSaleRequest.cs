/*
 * Request message with a single sale format id, set to zero in the constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

[TypeScriptMessage]
public class GetMenuForSaleRequest : AbstractMessage
{
    public GetMenuForSaleRequest()
    {
        SaleFormatId = 0;
    }

    public int SaleFormatId { get; set; }
}
