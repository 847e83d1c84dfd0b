namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;
    
    /// <summary>
    /// Get request for invoices per month through years report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetInvoicesPerMonthThroughYearsReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesPerMonthThroughYearsReportRequest()
        {
            // Both dates default to DateTime.MinValue, so the caller must set the span of years.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array, never null.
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
