/*
 * A response carrying a PeriodSalesWidgetDTO created by the constructor, the same type the year
 * sales response uses.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceWeekSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceWeekSalesWidgetResponse()
        {
            this.Sales = new PeriodSalesWidgetDTO();
        }

        public PeriodSalesWidgetDTO Sales { get; set; }
    }
}
