using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    /// <summary>
    /// Get request for daily fiscal summary report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetDailyFiscalSummaryReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDailyFiscalSummaryReportRequest()
        {
            // Both dates default to DateTime.MinValue, so callers must set the range before
            // sending.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array, never null.
            PosGroupsIds = new int[0];
            // Tickets are hidden unless the caller opts in.
            ShowTickets = false;
        }

        /// <summary>
        /// Gets and sets from date
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets and sets to date
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets and sets a value indicating whether to show tickets
        /// </summary>
        public Boolean ShowTickets { get; set; }

        /// <summary>
        /// Gets and sets the POS groups ids
        /// </summary>
        public int[] PosGroupsIds { get; set; }
    }
}
