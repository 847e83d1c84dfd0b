/*
 * Asks for a sales heat map of a workplace over a From/To range, and returns one HeatMapDTO.
 * IncludeHalfHours travels as a request flag and is false by default.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceSalesHeatMapRequest : AbstractMessage
    {
        public GetWorkplaceSalesHeatMapRequest()
        {
            // Nullable, so null stands apart from every id, including 0.
            WorkplaceId = null;
            // Two DateTime.Now reads, so To may be a few ticks later than From; both are in local
            // time.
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
    public class GetWorkplaceSalesHeatMapResponse : AbstractMessage
    {
        public GetWorkplaceSalesHeatMapResponse()
        {
            HeatMap = new HeatMapDTO();
        }

        public HeatMapDTO HeatMap { get; set; }
    }
}
