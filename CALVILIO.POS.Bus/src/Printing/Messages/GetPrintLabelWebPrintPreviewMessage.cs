/*
 * Request and response pair for a web print preview of product labels. The request carries an
 * array of ProductLabelDTO, starting empty, plus a label id starting at 0. Unlike the response, it
 * is marked IsBlocking in its TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPrintLabelWebPrintPreviewRequest : AbstractMessage
    {
        public GetPrintLabelWebPrintPreviewRequest()
        {
            LabelId = 0;
            Labels = new ProductLabelDTO[0];
        }

        public ProductLabelDTO[] Labels { get; set; }

        public int LabelId { get; set; }
    }

    [TypeScriptMessage]
    public class GetPrintLabelWebPrintPreviewResponse : AbstractMessage
    {
        public GetPrintLabelWebPrintPreviewResponse()
        {
            Result = new WebPrintResultDTO();
        }

        public WebPrintResultDTO Result { get; set; }
    }
}
