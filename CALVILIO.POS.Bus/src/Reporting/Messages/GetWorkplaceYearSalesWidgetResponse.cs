/*
 * A response carrying a PeriodSalesWidgetDTO built by the constructor, the same type the week
 * sales response uses.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceYearSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceYearSalesWidgetResponse()
        {
            this.Sales = new PeriodSalesWidgetDTO();
        }

        public PeriodSalesWidgetDTO Sales { get; set; }
    }
}
