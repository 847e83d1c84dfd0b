/*
 * A request that names what to print by SystemCloseOutId, which is 0 until set.
 * PrintSystemCloseOutReportRequest has no such id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintSystemCloseOutRequest : AbstractMessage
    {
        public PrintSystemCloseOutRequest()
        {
            this.SystemCloseOutId = 0;
        }

        public int SystemCloseOutId { get; set; }
    }
}
