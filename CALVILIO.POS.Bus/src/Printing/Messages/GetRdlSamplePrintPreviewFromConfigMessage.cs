/*
 * Two request and response pairs built around an RdlTemplateForEditionDTO: one returns a
 * PrintPreviewDTO, the other a WebPrintResultDTO. Both requests carry the template being edited
 * rather than an id. Every constructor creates its payload object, so nothing starts null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetRdlSamplePrintPreviewRequest : AbstractMessage
    {            
        public GetRdlSamplePrintPreviewRequest()
        {
            // A new template object is created for each request, so two requests never share one
            // template instance by default.
            Template = new RdlTemplateForEditionDTO();
        }

        public RdlTemplateForEditionDTO Template { get; set; }
    }

    [TypeScriptMessage]
    public class GetRdlSamplePrintPreviewResponse : AbstractMessage
    {
        public GetRdlSamplePrintPreviewResponse()
        {
            Preview = new PrintPreviewDTO();
        }

        public PrintPreviewDTO Preview { get; set; }
    }

    [TypeScriptMessage]
    public class GetRdlSampleWebPrintResultRequest : AbstractMessage
    {
        public GetRdlSampleWebPrintResultRequest()
        {
            Template = new RdlTemplateForEditionDTO();
        }

        public RdlTemplateForEditionDTO Template { get; set; }
    }

    [TypeScriptMessage]
    public class GetRdlSampleWebPrintResultResponse : AbstractMessage
    {
        public GetRdlSampleWebPrintResultResponse()
        {
            Result = new WebPrintResultDTO();
        }

        public WebPrintResultDTO Result { get; set; }
    }
}
