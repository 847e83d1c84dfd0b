/*
 * Bus response listing previous-purchase DTOs, named by their full Bus.Warehouse.DTOs path, in an
 * array started empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetPreviousPurchasesResponse : AbstractMessage
{
    public GetPreviousPurchasesResponse()
    {
        this.PreviousPurchases = [];
    }

    public Bus.Warehouse.DTOs.PreviousPurchaseDTO[] PreviousPurchases { get; set; }
}
