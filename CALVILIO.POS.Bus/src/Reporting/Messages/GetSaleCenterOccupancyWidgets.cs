/*
 * Request and response messages for sale center occupancy widgets. The request selects a workplace
 * by integer id, and the response returns an array of occupancy DTOs, empty by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetSaleCenterOccupancyWidgetsRequest : AbstractMessage
    {
        public GetSaleCenterOccupancyWidgetsRequest()
        {
            // WorkplaceId defaults to 0, which a caller must replace with a real workplace id.
            WorkplaceId = 0;
        }

        public int WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSaleCenterOccupancyWidgetsResponse : AbstractMessage
    {
        public GetSaleCenterOccupancyWidgetsResponse()
        {
            Occupancies = new SaleCenterOccupancyWidgetDTO[] { };
        }

        public SaleCenterOccupancyWidgetDTO[] Occupancies { get; set; }
    }
}
