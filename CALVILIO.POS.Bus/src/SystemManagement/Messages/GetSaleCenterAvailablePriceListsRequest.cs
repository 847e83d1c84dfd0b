/*
 * Request message naming one sale center by its integer SaleCenterId, which the constructor
 * presets to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetSaleCenterAvailablePriceListsRequest : AbstractMessage
{
    public GetSaleCenterAvailablePriceListsRequest()
    {
        SaleCenterId = 0;
    }

    public int SaleCenterId { get; set; }
}
