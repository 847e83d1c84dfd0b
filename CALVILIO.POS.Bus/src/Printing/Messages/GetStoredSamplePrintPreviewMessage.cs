/*
 * Request and response pair for a sample print preview of a stored custom template, selected by an
 * integer id starting at 0. The response starts with an empty PrintPreviewDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetStoredSamplePrintPreviewRequest : AbstractMessage
    {
        public GetStoredSamplePrintPreviewRequest()
        {
            CustomTemplateId = 0;
        }

        public int CustomTemplateId { get; set; }
    }

    [TypeScriptMessage]
    public class GetStoredSamplePrintPreviewResponse : AbstractMessage
    {
        public GetStoredSamplePrintPreviewResponse()
        {
            Preview = new PrintPreviewDTO();
        }

        public PrintPreviewDTO Preview { get; set; }
    }
}
