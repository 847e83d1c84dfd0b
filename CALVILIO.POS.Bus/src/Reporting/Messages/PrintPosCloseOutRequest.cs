/*
 * A request that names what to print by PosCloseOutId, which is 0 until a caller sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintPosCloseOutRequest : AbstractMessage
    {
        public PrintPosCloseOutRequest()
        {
            this.PosCloseOutId = 0;
        }

        public int PosCloseOutId { get; set; }
    }
}
