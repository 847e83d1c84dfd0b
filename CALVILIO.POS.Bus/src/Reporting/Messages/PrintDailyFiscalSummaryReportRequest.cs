/*
 * A request with a From/To range, a PrintTickets flag and POS group ids. The defaults are MinValue
 * dates, false and an empty array. Its attribute sets IsBlocking = true, as does
 * SendDocumentByEmailRequest; the other messages here use the plain attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class PrintDailyFiscalSummaryReportRequest : AbstractMessage
    {
        public PrintDailyFiscalSummaryReportRequest()
        {
            this.From = DateTime.MinValue;
            this.To = DateTime.MinValue;
            this.PrintTickets = false;
            this.PosGroupsIds = new int[] { };
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool PrintTickets { get; set; }
        public int[] PosGroupsIds { get; set; }
    }
}
