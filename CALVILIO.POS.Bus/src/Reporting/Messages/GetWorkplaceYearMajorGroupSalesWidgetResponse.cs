/*
 * A response holding an array of MajorGroupSalesWidgetDTO items. The array starts empty rather
 * than null, so it can be enumerated without checks.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceYearMajorGroupSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceYearMajorGroupSalesWidgetResponse()
        {
            this.Sales = new MajorGroupSalesWidgetDTO[0];
        }

        public MajorGroupSalesWidgetDTO[] Sales { get; set; }
    }
}
