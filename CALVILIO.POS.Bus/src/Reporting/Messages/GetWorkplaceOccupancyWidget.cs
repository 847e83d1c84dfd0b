/*
 * Requests the occupancy of one workplace, chosen by WorkplaceId, and returns one
 * WorkplaceOccupancyWidgetDTO that the constructor creates up front.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceOccupancyWidgetRequest : AbstractMessage
    {
        public GetWorkplaceOccupancyWidgetRequest()
        {
            // The id is a plain int here, so it cannot be null; 0 is the value when no id is set.
            WorkplaceId = 0;
        }

        public int WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceOccupancyWidgetResponse : AbstractMessage
    {
        public GetWorkplaceOccupancyWidgetResponse()
        {
            Occupancy = new WorkplaceOccupancyWidgetDTO();
        }

        public WorkplaceOccupancyWidgetDTO Occupancy { get; set; }
    }
}
