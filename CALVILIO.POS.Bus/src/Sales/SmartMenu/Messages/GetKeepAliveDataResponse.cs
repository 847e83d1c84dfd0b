/*
 * Keep-alive answer with a list of product ids, the disabled take-away times, the disabled
 * delivery times and the disabled locations. All four arrays start empty rather than null, so a
 * reader can loop over them on an unfilled answer.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

[TypeScriptMessage]
public class GetKeepAliveDataResponse : AbstractMessage
{
    public GetKeepAliveDataResponse()
    {
        ProductIds = [];
        DisabledTakeAwayTimes = [];
        DisabledDeliveryTimes = [];
        DisabledLocations = [];
    }

    public int[] ProductIds { get; set; }
    public DateTime[] DisabledTakeAwayTimes { get; set; }
    public DateTime[] DisabledDeliveryTimes { get; set; }
    public DisabledLocationsDTO[] DisabledLocations { get; set; }
}
