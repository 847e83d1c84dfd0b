/*
 * A response carrying a PrintPreviewDTO that the constructor creates, so Preview is never null
 * unless something later assigns null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetPartialBalanceReportPreviewResponse : AbstractMessage
    {
        public GetPartialBalanceReportPreviewResponse()
        {
            this.Preview = new PrintPreviewDTO();
        }

        public PrintPreviewDTO Preview { get; set; }
    }
}
