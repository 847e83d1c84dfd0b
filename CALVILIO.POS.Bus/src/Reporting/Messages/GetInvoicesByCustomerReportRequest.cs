namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get Invoices by Customer Report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetInvoicesByCustomerReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesByCustomerReportRequest()
        {
            // From and To default to DateTime.MinValue and must be set by the caller.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // The group list is empty, never null, by default.
            PosGroupsIds = new int[0];
            // The customer filter starts as an empty string, so string operations on it need no
            // null guard.
            CustomerFilterText = string.Empty;
            // Surcharge detail is off unless the caller requests it.
            ShowSurcharge = false;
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
        /// Gets and sets the customer filter
        /// </summary>
        public string CustomerFilterText { get; set; }

        /// <summary>
        /// Indicates a value if must dispplay the surcharge in detail
        /// </summary>
        public bool ShowSurcharge { get; set; }
    }
}
