/*
 * Requests today's sales for a workplace that may be left unset. They come back as one
 * PeriodSalesWidgetDTO, which the response constructor creates so Sales is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceTodaySalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceTodaySalesWidgetRequest()
        {
            // Null by default; because the type is nullable, no id means null rather than 0.
            WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceTodaySalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceTodaySalesWidgetResponse()
        {
            Sales = new PeriodSalesWidgetDTO();
        }

        public PeriodSalesWidgetDTO Sales { get; set; }
    }
}
