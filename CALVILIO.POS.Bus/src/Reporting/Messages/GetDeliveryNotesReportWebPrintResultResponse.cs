namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get web print result delivery notes report response
    /// </summary>
    [TypeScriptMessage]
    public class GetDeliveryNotesReportWebPrintResultResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDeliveryNotesReportWebPrintResultResponse()
        {
            // Result is created eagerly so readers of a default response never see null.
            Result = new WebPrintResultDTO();
        }

        /// <summary>
        /// Gets and sets the result
        /// </summary>
        public WebPrintResultDTO Result { get; set; }
    }
}
