namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for menu sales report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetMenuSalesReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMenuSalesReportRequest()
        {
            // Both dates default to DateTime.MinValue and must be set by the caller.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // The group filter starts empty, never null.
            PosGroupsIds = new int[0];
            // Menu details and delivery notes are both off by default, so a minimal request yields
            // the summary without them.
            ShowMenuDetails = false;
            IncludeDeliveryNotes = false;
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

        /// <summary>
        /// Gets and sets the show menu details
        /// </summary>
        public bool ShowMenuDetails { get; set; }

        /// <summary>
        /// Gets and sets a value to indicate delivery notes should be includeds
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }
    }
}
