/*
 * Asks for a tickets heat map of a workplace over a From/To range, and returns one HeatMapDTO.
 * IncludeHalfHours is a request flag and defaults to false.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceTicketsHeatMapRequest : AbstractMessage
    {
        public GetWorkplaceTicketsHeatMapRequest()
        {
            // Nullable, so null is distinct from every id, including 0.
            WorkplaceId = null;
            // Separate DateTime.Now reads, so From and To may differ by a few ticks; both hold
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
    public class GetWorkplaceTicketsHeatMapResponse : AbstractMessage
    {
        public GetWorkplaceTicketsHeatMapResponse()
        {
            HeatMap = new HeatMapDTO();
        }

        public HeatMapDTO HeatMap { get; set; }
    }
}
