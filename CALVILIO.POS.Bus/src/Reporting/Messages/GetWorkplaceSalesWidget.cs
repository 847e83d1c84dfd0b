/*
 * Requests the sales widget of one workplace, chosen by WorkplaceId, and returns one
 * WorkplaceSalesWidgetDTO that the constructor creates so Sales is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceSalesWidgetRequest()
        {
            // As a plain int, the id cannot be null; 0 is the value when none is set.
            WorkplaceId = 0;
        }

        public int WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceSalesWidgetResponse()
        {
            Sales = new WorkplaceSalesWidgetDTO();
        }

        public WorkplaceSalesWidgetDTO Sales { get; set; }
    }
}
