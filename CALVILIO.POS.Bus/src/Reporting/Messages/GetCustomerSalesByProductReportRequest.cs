using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    /// <summary>
    /// Get request for customer sales by product report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCustomerSalesByProductReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomerSalesByProductReportRequest()
        {
            // From and To both default to DateTime.MinValue, so an unset request has From == To.
            // The caller is responsible for supplying a real range.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // An empty group list avoids a null check in consumers; how the handler treats zero
            // groups is not fixed here.
            PosGroupsIds = new int[0];
            // The customer filter defaults to an empty string rather than null, so text
            // comparisons on it never need a null guard.
            CustomerFilterText = String.Empty;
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
        /// Gets and sets customer filter
        /// </summary>
        public string CustomerFilterText { get; set; }
    }
}
