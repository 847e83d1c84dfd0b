/*
 * A request with no fields of its own beyond AbstractMessage; the type alone carries the request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintTotalBalanceReportRequest : AbstractMessage
    {
        public PrintTotalBalanceReportRequest()
        {
        }
    }
}
