/*
 * Request message with one sale center id, set to zero by the constructor until the caller fills
 * it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

[TypeScriptMessage]
public class GetProductGroupsForSaleRequest : AbstractMessage
{
    public GetProductGroupsForSaleRequest()
    {
        SaleCenterId = 0;
    }

    public int SaleCenterId { get; set; }
}
