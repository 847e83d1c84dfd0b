/*
 * Pairs a request that has no fields with a response listing sales as an array of
 * WorkplaceSalesWidgetDTO. The array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceSalesWidgetsRequest : AbstractMessage
    {
    }

    [TypeScriptMessage]
    public class GetWorkplaceSalesWidgetsResponse : AbstractMessage
    {
        public GetWorkplaceSalesWidgetsResponse()
        {
            Sales = new WorkplaceSalesWidgetDTO[] { };
        }

        public WorkplaceSalesWidgetDTO[] Sales { get; set; }
    }
}
