/*
 * Asks for a tips-by-user report over a From/To range and a set of POS group ids, and returns it
 * as one TipsByUserReportDTO. Each constructor fills its properties with non-null defaults.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTipsByUserReportRequest : AbstractMessage
    {
        public GetTipsByUserReportRequest()
        {
            // Both bounds default to DateTime.MinValue, so a request sent without setting them has
            // From equal to To.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Empty rather than null, so PosGroupsIds.Length is 0 when no groups are set.
            PosGroupsIds = new int[] {};
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetTipsByUserReportResponse : AbstractMessage
    {
        public GetTipsByUserReportResponse()
        {
            Report = new TipsByUserReportDTO();
        }

        public TipsByUserReportDTO Report { get; set; }
    }
}
