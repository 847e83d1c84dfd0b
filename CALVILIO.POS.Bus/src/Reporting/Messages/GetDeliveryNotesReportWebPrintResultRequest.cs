namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get web print result delivery notes report request
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetDeliveryNotesReportWebPrintResultRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDeliveryNotesReportWebPrintResultRequest()
        {
            // The print request carries the already-loaded list and summary rather than filters.
            // Both start non-null so an empty print still has something to render.
            DeliveryNotes = new DeliveryNoteInListDTO[0];
            Summary = new DeliveryNotesSummaryDTO();
        }

        /// <summary>
        /// Gets and sets the delivery notes
        /// </summary>
        public DeliveryNoteInListDTO[] DeliveryNotes { get; set; }

        /// <summary>
        /// Gets and sets the summary
        /// </summary>
        public DeliveryNotesSummaryDTO Summary { get; set; }
    }
}
