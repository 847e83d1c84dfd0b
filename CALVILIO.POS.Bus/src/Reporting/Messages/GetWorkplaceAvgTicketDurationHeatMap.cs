/*
 * Asks for a heat map of average ticket duration for a workplace over a From/To range, and returns
 * one HeatMapDTO. IncludeHalfHours is carried as a flag and defaults to false.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceAvgTicketDurationHeatMapRequest : AbstractMessage
    {
        public GetWorkplaceAvgTicketDurationHeatMapRequest()
        {
            // Null by default; because the type is nullable, an unset workplace is distinct from
            // id 0.
            WorkplaceId = null;
            // Two separate DateTime.Now reads, so To can be slightly later than From, both in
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
    public class GetWorkplaceAvgTicketDurationHeatMapResponse : AbstractMessage
    {
        public GetWorkplaceAvgTicketDurationHeatMapResponse()
        {
            HeatMap = new HeatMapDTO();
        }

        public HeatMapDTO HeatMap { get; set; }
    }
}
