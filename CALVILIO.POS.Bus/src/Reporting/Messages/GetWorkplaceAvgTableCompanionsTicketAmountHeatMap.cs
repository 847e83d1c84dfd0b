/*
 * Asks for a heat map of average table-companion ticket amounts for a workplace over a From/To
 * range, and returns one HeatMapDTO. IncludeHalfHours is a request flag and is false by default.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceAvgTableCompanionsTicketAmountHeatMapRequest : AbstractMessage
    {
        public GetWorkplaceAvgTableCompanionsTicketAmountHeatMapRequest()
        {
            // Nullable, so null is distinct from every id, 0 included; the default leaves it null.
            WorkplaceId = null;
            // DateTime.Now is read twice, so To can be a few ticks later than From; both hold
            // local time.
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
    public class GetWorkplaceAvgTableCompanionsTicketAmountHeatMapResponse : AbstractMessage
    {
        public GetWorkplaceAvgTableCompanionsTicketAmountHeatMapResponse()
        {
            HeatMap = new HeatMapDTO();
        }

        public HeatMapDTO HeatMap { get; set; }
    }
}
