/*
 * Asks for a user logins report between From and To and returns it as one UserLoginsReportDTO. The
 * request carries only the two dates, with no group filter.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUserLoginsReportRequest : AbstractMessage
    {
        public GetUserLoginsReportRequest()
        {
            // Both default to DateTime.MinValue, which leaves From equal to To until the caller
            // sets them.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
        }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }

    [TypeScriptMessage]
    public class GetUserLoginsReportResponse : AbstractMessage
    {
        public GetUserLoginsReportResponse()
        {
            Report = new UserLoginsReportDTO();
        }

        public UserLoginsReportDTO Report { get; set; }
    }
}
