/*
 * Request and response pair for the web print result of a training session, selected by SummaryId
 * starting at 0. The response starts with a new WebPrintResultDTO, so Result is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetTrainingSessionWebPrintResultRequest : AbstractMessage
    {
        public GetTrainingSessionWebPrintResultRequest()
        {
            SummaryId = 0;
        }

        public int SummaryId { get; set; }
    }

    [TypeScriptMessage]
    public class GetTrainingSessionWebPrintResultResponse : AbstractMessage
    {
        public GetTrainingSessionWebPrintResultResponse()
        {
            Result = new WebPrintResultDTO();
        }

        public WebPrintResultDTO Result { get; set; }
    }
}
