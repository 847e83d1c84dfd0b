namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for payment method sales report
    /// </summary>
    [TypeScriptMessage]
    public class GetPaymentMethodSalesReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetPaymentMethodSalesReportResponse()
        {
            // Report is created up front so readers never see null.
            Report = new PaymentMethodSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the product sales by payment method report
        /// </summary>
        public PaymentMethodSalesReportDTO Report { get; set; }
    }
}
