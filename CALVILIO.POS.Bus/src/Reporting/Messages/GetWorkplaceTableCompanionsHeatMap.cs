/*
 * Asks for a table-companions heat map of a workplace over a From/To range, and returns one
 * HeatMapDTO. The request carries an IncludeHalfHours flag, false by default.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceTableCompanionsHeatMapRequest : AbstractMessage
    {
        public GetWorkplaceTableCompanionsHeatMapRequest()
        {
            // Null by default; because the type is nullable, an unset workplace is distinct from
            // id 0.
            WorkplaceId = null;
            // DateTime.Now is read once for each bound, so To can be slightly later than From,
            // both in local time.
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
    public class GetWorkplaceTableCompanionsHeatMapResponse : AbstractMessage
    {
        public GetWorkplaceTableCompanionsHeatMapResponse()
        {
            HeatMap = new HeatMapDTO();
        }

        public HeatMapDTO HeatMap { get; set; }
    }
}
