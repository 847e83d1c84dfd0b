namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for customer purchases report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCustomerPurchasesReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomerPurchasesReportRequest()
        {
            // Both dates default to DateTime.MinValue, so a request sent without dates has an
            // empty, degenerate range. Callers must set From and To explicitly.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array, never null, so filter code can iterate it
            // directly.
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
