/*
 * Asks for an unpaid scale sales report over a From/To range and a set of POS group ids. The
 * answer is one UnpaidScaleSalesReportDTO that the response constructor creates up front.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUnpaidScaleSalesReportRequest : AbstractMessage
    {
        public GetUnpaidScaleSalesReportRequest()
        {
            // Both bounds start at DateTime.MinValue, so a request with neither set describes a
            // zero-width range at that instant.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Empty array, not null, when no groups are chosen.
            PosGroupsIds = new int[] {};
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetUnpaidScaleSalesReportResponse : AbstractMessage
    {
        public GetUnpaidScaleSalesReportResponse()
        {
            Report = new UnpaidScaleSalesReportDTO();
        }

        public UnpaidScaleSalesReportDTO Report { get; set; }
    }
}
