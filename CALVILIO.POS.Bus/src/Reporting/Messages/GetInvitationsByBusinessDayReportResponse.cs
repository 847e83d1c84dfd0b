namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for invitations by business day report
    /// </summary>
    [TypeScriptMessage]
    public class GetInvitationsByBusinessDayReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvitationsByBusinessDayReportResponse()
        {
            // A non-null default report keeps the response usable even when no data is added.
            Report = new InvitationsByBusinessDayReportDTO();
        }

        /// <summary>
        /// Gets and sets the invitations by business day report
        /// </summary>
        public InvitationsByBusinessDayReportDTO Report { get; set; }
    }
}
