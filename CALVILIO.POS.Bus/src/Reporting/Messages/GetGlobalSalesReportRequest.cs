namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for global sales report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetGlobalSalesReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetGlobalSalesReportRequest()
        {
            // From and To default to DateTime.MinValue, so callers must always set the period.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // The group filter starts as an empty array so consumers need no null check.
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
        /// Gets and sets the pos groups ids
        /// </summary>
        public int[] PosGroupsIds { get; set; }
    }
}
