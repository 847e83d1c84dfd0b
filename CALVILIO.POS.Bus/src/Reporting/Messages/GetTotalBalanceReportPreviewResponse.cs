/*
 * A response carrying a PrintPreviewDTO built by the constructor, so a response left untouched
 * still holds a default preview.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTotalBalanceReportPreviewResponse : AbstractMessage
    {
        public GetTotalBalanceReportPreviewResponse()
        {
            this.Preview = new PrintPreviewDTO();
        }

        public PrintPreviewDTO Preview { get; set; }
    }
}
