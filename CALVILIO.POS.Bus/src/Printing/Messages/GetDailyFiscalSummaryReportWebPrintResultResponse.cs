/*
 * Response message that returns a single WebPrintResultDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDailyFiscalSummaryReportWebPrintResultResponse : AbstractMessage
    {
        public GetDailyFiscalSummaryReportWebPrintResultResponse()
        {
            // Pre-created, so Result is non-null unless a caller assigns null.
            Result = new WebPrintResultDTO();
        }
        public WebPrintResultDTO Result { get; set; }
    }
}
