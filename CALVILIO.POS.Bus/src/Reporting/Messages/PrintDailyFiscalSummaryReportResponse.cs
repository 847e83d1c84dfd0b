/*
 * A response with no fields of its own beyond those inherited from AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintDailyFiscalSummaryReportResponse : AbstractMessage
    {
        public PrintDailyFiscalSummaryReportResponse()
        {
        }
    }
}
