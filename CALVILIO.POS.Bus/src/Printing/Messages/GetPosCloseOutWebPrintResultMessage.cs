/*
 * Request and response pair for the web print result of a POS close-out. The id starts at 0, and
 * the response starts with a new WebPrintResultDTO, so Result is never null on a fresh instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetPosCloseOutWebPrintResultRequest : AbstractMessage
    {
        public GetPosCloseOutWebPrintResultRequest()
        {
            PosCloseOutId = 0;
        }

        public int PosCloseOutId { get; set; }
    }

    [TypeScriptMessage]
    public class GetPosCloseOutWebPrintResultResponse : AbstractMessage
    {
        public GetPosCloseOutWebPrintResultResponse()
        {
            Result = new WebPrintResultDTO();
        }

        public WebPrintResultDTO Result { get; set; }
    }
}
