/*
 * A request carrying a CashControlStatusDTO. It is created on construction, so all four amounts
 * start at zero.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintCashControlStatusRequest : AbstractMessage
    {
        public PrintCashControlStatusRequest()
        {
            this.Status = new CashControlStatusDTO();
        }

        public CashControlStatusDTO Status { get; set; }
    }
}
