/*
 * Bus response carrying one decimal discount percentage, set to 0 by default in the constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetInternalDiscountForInternalPurchaseResponse : AbstractMessage
{
    public GetInternalDiscountForInternalPurchaseResponse()
    {
        this.DiscountPercentage = 0;
    }

    public decimal DiscountPercentage { get; set; }
}
