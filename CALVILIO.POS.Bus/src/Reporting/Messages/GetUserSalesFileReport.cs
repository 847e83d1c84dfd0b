/*
 * Asks for a user sales file report over a From/To range and a set of POS group ids, and returns
 * it as one UserSalesReportDTO in Report.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUserSalesFileReportRequest : AbstractMessage
    {
        public GetUserSalesFileReportRequest()
        {
            // Both bounds default to DateTime.MinValue, so an unset request describes a single
            // instant.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Empty rather than null, so a loop over PosGroupsIds needs no null check on a fresh
            // request.
            PosGroupsIds = new int[] {};
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetUserSalesFileReportResponse : AbstractMessage
    {
        public GetUserSalesFileReportResponse()
        {
            Report = new UserSalesReportDTO();
        }

        public UserSalesReportDTO Report { get; set; }
    }
}
