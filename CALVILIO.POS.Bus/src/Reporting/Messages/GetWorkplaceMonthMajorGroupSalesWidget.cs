/*
 * Requests month major group sales for a workplace that may be left unset. They come back as an
 * array of MajorGroupSalesWidgetDTO that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceMonthMajorGroupSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceMonthMajorGroupSalesWidgetRequest()
        {
            // Null by default; because the type is nullable, the id can stay unset instead of
            // being 0.
            WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceMonthMajorGroupSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceMonthMajorGroupSalesWidgetResponse()
        {
            Sales = new MajorGroupSalesWidgetDTO[] { };
        }

        public MajorGroupSalesWidgetDTO[] Sales { get; set; }
    }
}
