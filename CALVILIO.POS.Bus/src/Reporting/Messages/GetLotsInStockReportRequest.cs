namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get lots in stock report request
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetLotsInStockReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GetLotsInStockReportRequest()
        {
            // Both dates default to DateTime.MinValue and must be set by the caller.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Filter = string.Empty;
            // WarehouseIds starts empty, never null.
            WarehouseIds = new int[0];
        }

        /// <summary>
        /// Gets and sets the from date
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets and sets the to date
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets and sets the filter
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Gets and sets the warehouse ids
        /// </summary>
        public int[] WarehouseIds { get; set; }
    }
}
