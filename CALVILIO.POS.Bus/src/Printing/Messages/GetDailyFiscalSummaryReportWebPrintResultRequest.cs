/*
 * Request message holding a date range, a flag for printing tickets and a set of POS group ids.
 * Its attribute sets IsBlocking=true, which none of the other messages in this document do.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute(IsBlocking=true)]
    public class GetDailyFiscalSummaryReportWebPrintResultRequest : AbstractMessage
    {
        public GetDailyFiscalSummaryReportWebPrintResultRequest()
        {
            // From and To both start at DateTime.MinValue, so a range left unset is a single
            // instant at the lowest DateTime.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PrintTickets = false;
            // An empty array rather than null, so code can loop over the ids without a null check
            // when none are chosen.
            PosGroupsIds = new int[0];
        }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool PrintTickets { get; set; }
        public int[] PosGroupsIds {get;set;}
    }
}
