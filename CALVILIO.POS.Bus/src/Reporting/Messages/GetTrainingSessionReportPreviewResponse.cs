/*
 * A response whose Preview is a plain string that starts empty, unlike the balance preview
 * responses, which hold a PrintPreviewDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTrainingSessionReportPreviewResponse : AbstractMessage
    {
        public GetTrainingSessionReportPreviewResponse()
        {
            this.Preview = string.Empty;
        }

        public string Preview { get; set; }
    }
}
