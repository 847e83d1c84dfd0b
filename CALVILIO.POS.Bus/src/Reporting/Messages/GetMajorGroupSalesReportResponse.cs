namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get response for major group sales report
    /// </summary>
    [TypeScriptMessage]
    public class GetMajorGroupSalesReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMajorGroupSalesReportResponse()
        {
            // Report is created eagerly so the response never carries null.
            Report = new MajorGroupSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the major group sales report
        /// </summary>
        public MajorGroupSalesReportDTO Report { get; set; }
    }
}
