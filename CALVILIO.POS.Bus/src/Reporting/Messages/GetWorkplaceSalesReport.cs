/*
 * Asks for a workplace sales report over a From/To range and a set of POS group ids, and returns
 * one WorkplaceSalesReportDTO. IncludeSalesByBusinessDay is a flag on the request and is false by
 * default.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetWorkplaceSalesReportRequest : AbstractMessage
    {
        public GetWorkplaceSalesReportRequest()
        {
            // Both bounds default to DateTime.MinValue, so an unset request has From equal to To.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Empty rather than null, so PosGroupsIds.Length is 0 when no groups are chosen.
            PosGroupsIds = new int[] {};
            IncludeSalesByBusinessDay = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public bool IncludeSalesByBusinessDay { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceSalesReportResponse : AbstractMessage
    {
        public GetWorkplaceSalesReportResponse()
        {
            Report = new WorkplaceSalesReportDTO();
        }

        public WorkplaceSalesReportDTO Report { get; set; }
    }
}
