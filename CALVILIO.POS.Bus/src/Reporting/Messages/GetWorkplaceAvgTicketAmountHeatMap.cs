/*
 * Asks for a heat map of average ticket amounts for a workplace over a From/To range, and returns
 * one HeatMapDTO. The request also carries an IncludeHalfHours flag, which is false by default.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceAvgTicketAmountHeatMapRequest : AbstractMessage
    {
        public GetWorkplaceAvgTicketAmountHeatMapRequest()
        {
            // Nullable, so a request can leave the workplace unset without using 0.
            WorkplaceId = null;
            // Each DateTime.Now call reads the clock separately, so From and To may differ by the
            // time between the two reads.
            From = DateTime.Now;
            To = DateTime.Now;
            IncludeHalfHours = false;
        }

        public int? WorkplaceId { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool IncludeHalfHours { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceAvgTicketAmountHeatMapResponse : AbstractMessage
    {
        public GetWorkplaceAvgTicketAmountHeatMapResponse()
        {
            HeatMap = new HeatMapDTO();
        }

        public HeatMapDTO HeatMap { get; set; }
    }
}
