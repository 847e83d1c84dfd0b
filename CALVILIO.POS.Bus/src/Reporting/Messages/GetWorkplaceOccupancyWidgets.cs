/*
 * Pairs a request that has no fields with a response listing occupancies as an array of
 * WorkplaceOccupancyWidgetDTO. The array starts empty, so it is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceOccupancyWidgetsRequest : AbstractMessage
    {
    }

    [TypeScriptMessage]
    public class GetWorkplaceOccupancyWidgetsResponse : AbstractMessage
    {
        public GetWorkplaceOccupancyWidgetsResponse()
        {
            Occupancies = new WorkplaceOccupancyWidgetDTO[] { };
        }

        public WorkplaceOccupancyWidgetDTO[] Occupancies { get; set; }
    }
}
