/*
 * A request with no fields of its own, unlike PrintSystemCloseOutRequest, which carries an id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintSystemCloseOutReportRequest : AbstractMessage
    {
        public PrintSystemCloseOutReportRequest()
        {
        }
    }
}
