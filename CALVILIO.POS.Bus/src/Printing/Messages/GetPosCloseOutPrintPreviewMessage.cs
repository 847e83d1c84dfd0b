/*
 * Request and response pair for a POS close-out print preview. The request names the close-out by
 * integer id, starting at 0, and the response starts with an empty PrintPreviewDTO instead of
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetPosCloseOutPrintPreviewRequest : AbstractMessage
    {
        public GetPosCloseOutPrintPreviewRequest()
        {
            PosCloseOutId = 0;
        }
        public int PosCloseOutId { get; set; }
    }

    [TypeScriptMessage]
    public class GetPosCloseOutPrintPreviewResponse : AbstractMessage
    {
        public GetPosCloseOutPrintPreviewResponse()
        {
            Preview = new PrintPreviewDTO();
        }
        public PrintPreviewDTO Preview { get; set; }
    }
}
