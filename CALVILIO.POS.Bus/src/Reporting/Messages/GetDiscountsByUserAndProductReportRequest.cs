namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for discounts by waiter and product report 
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetDiscountsByUserAndProductReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDiscountsByUserAndProductReportRequest()
        {
            // From and To default to DateTime.MinValue and must be set by the caller. Nothing here
            // enforces that From <= To.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // An empty group array rather than null lets handlers enumerate the filter directly.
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
