namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get response for menu sales report
    /// </summary>
    [TypeScriptMessage]
    public class GetMenuSalesReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMenuSalesReportResponse()
        {
            // A non-null default report keeps the client from handling null.
            Report = new MenuSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the menu sales
        /// </summary>
        public MenuSalesReportDTO Report { get; set; }
    }
}
