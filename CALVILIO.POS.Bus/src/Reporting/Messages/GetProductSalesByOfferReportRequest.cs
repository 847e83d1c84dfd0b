namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for product sales by offer report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesByOfferReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductSalesByOfferReportRequest()
        {
            // Both dates default to DateTime.MinValue, so callers must supply the period.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array, never null.
            PosGroupsIds = new int[0];
            // Delivery notes are left out unless requested.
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
        /// Gets and sets a value indicating whether to include delivery notes
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }
    }
}
