namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for major group sales report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetMajorGroupSalesReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMajorGroupSalesReportRequest()
        {
            // From and To default to DateTime.MinValue, so callers must provide the period.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array, never null.
            PosGroupsIds = new int[0];
            // Delivery notes are left out unless the caller opts in.
            IncludeDeliveryNotes = false;
        }

        /// <summary>
        /// Gets and sets from date.
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets and sets to date.
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets and sets posGroups Ids
        /// </summary>
        public int[] PosGroupsIds { get; set; }

        /// <summary>
        /// Gets and sets a value to indicate delivery notes should be includeds
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }
    }
}
