/*
 * A request carrying a SummaryId that starts at 0, the same shape as
 * PrintTrainingSessionReportRequest.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintTrainingSessionRequest : AbstractMessage
    {
        public PrintTrainingSessionRequest()
        {
            this.SummaryId = 0;
        }

        public int SummaryId { get; set; }
    }
}
