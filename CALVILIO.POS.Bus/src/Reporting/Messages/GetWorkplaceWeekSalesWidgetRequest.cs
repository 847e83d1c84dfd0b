/*
 * Declares the request for a week sales widget, which carries only a nullable workplace id that
 * defaults to null, so an unset id is distinct from 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceWeekSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceWeekSalesWidgetRequest()
        {
            WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }
}
