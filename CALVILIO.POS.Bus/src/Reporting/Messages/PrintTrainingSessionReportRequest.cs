/*
 * A request carrying a SummaryId that defaults to 0. It has the same shape as
 * PrintTrainingSessionRequest.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintTrainingSessionReportRequest : AbstractMessage
    {
        public PrintTrainingSessionReportRequest()
        {
            this.SummaryId = 0;
        }

        public int SummaryId { get; set; }
    }
}
