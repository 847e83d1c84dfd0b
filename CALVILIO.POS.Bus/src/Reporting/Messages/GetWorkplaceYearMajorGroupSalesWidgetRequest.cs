/*
 * A request with an optional WorkplaceId. It starts null and stays null unless a caller sets one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceYearMajorGroupSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceYearMajorGroupSalesWidgetRequest()
        {
            this.WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }
}
