namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for discounts by waiter and product report
    /// </summary>
    [TypeScriptMessage]
    public class GetDiscountsByUserAndProductReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDiscountsByUserAndProductReportResponse()
        {
            // A non-null default report keeps client bindings working on an unfilled response.
            Report = new DiscountsByUserAndProductReportDTO();
        }

        /// <summary>
        /// Gets and sets the discounts by waiter and product report
        /// </summary>
        public DiscountsByUserAndProductReportDTO Report { get; set; }
    }
}
