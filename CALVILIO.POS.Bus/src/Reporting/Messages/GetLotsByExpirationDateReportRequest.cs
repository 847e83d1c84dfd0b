namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get lots by expiration date report request
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetLotsByExpirationDateReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GetLotsByExpirationDateReportRequest()
        {
            // From and To default to DateTime.MinValue; the caller must set the expiration range.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // The text filter starts empty, never null.
            Filter = string.Empty;
            // By default lots are not limited to those in stock.
            OnlyInStock = false;
            // WarehouseIds starts as an empty array, so warehouse filtering code can iterate it
            // without a null check.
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
        /// Gets and sets a value to indicate if only in stock lots must be presented
        /// </summary>
        public bool OnlyInStock { get; set; }

        /// <summary>
        /// Gets and sets the warehouse ids
        /// </summary>
        public int[] WarehouseIds { get; set; }
    }
}
