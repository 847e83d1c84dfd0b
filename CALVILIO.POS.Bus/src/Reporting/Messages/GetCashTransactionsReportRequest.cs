namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for cash transactions report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCashTransactionsReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCashTransactionsReportRequest()
        {
            // From and To both start at DateTime.MinValue, so an unset range is From == To ==
            // MinValue. Callers must always set both dates; nothing here checks that From is
            // before To.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // An empty array rather than null lets consumers enumerate PosGroupsIds without a null
            // check. What zero groups means to the report is decided by the handler, not here.
            PosGroupsIds = new int[0];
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
        /// Gets and sets posGroups Ids
        /// </summary>
        public int[] PosGroupsIds { get; set; }
    }
}
