/*
 * Asks for user sales split by time frame over a From/To range, with a list of POS group ids, and
 * returns one UserSalesByTimeFrameReportDTO. The request names its time frame both by
 * TimeFrameName and by TimeFrameGroupId.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUserSalesByTimeFrameReportRequest : AbstractMessage
    {
        public GetUserSalesByTimeFrameReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] {};
            // string.Empty rather than null, so reading TimeFrameName.Length on a fresh request
            // does not throw.
            TimeFrameName = string.Empty;
            // Zero is already the default for an int; this line only makes the value explicit.
            TimeFrameGroupId = 0;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public string TimeFrameName { get; set; }
        public int TimeFrameGroupId { get; set; }
    }

    [TypeScriptMessage]
    public class GetUserSalesByTimeFrameReportResponse : AbstractMessage
    {
        public GetUserSalesByTimeFrameReportResponse()
        {
            Report = new UserSalesByTimeFrameReportDTO();
        }

        public UserSalesByTimeFrameReportDTO Report { get; set; }
    }
}
