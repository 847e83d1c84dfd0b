namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for customer purchases report
    /// </summary>
    [TypeScriptMessage]
    public class GetCustomerPurchasesReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomerPurchasesReportResponse()
        {
            // Report is created eagerly so a default-constructed response never carries a null
            // report to the client.
            Report = new CustomerPurchasesReportDTO();
        }

        /// <summary>
        /// Gets and sets the customer purchases report
        /// </summary>
        public CustomerPurchasesReportDTO Report { get; set; }
    }
}
