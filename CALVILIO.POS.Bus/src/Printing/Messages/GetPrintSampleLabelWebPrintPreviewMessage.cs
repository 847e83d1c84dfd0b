/*
 * Request and response pair for a web print preview of a sample label. The request is marked
 * IsBlocking and carries one SampleLabelDTO. The response carries one WebPrintResultDTO. Both are
 * created in the constructors, so neither starts null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPrintSampleLabelWebPrintPreviewRequest : AbstractMessage
    {
        public GetPrintSampleLabelWebPrintPreviewRequest()
        {           
            SampleLabel = new SampleLabelDTO();
        }
      
        public SampleLabelDTO SampleLabel { get; set; }
    }

    [TypeScriptMessage]
    public class GetPrintSampleLabelWebPrintPreviewResponse : AbstractMessage
    {
        public GetPrintSampleLabelWebPrintPreviewResponse()
        {
            Result = new WebPrintResultDTO();
        }
      
        public WebPrintResultDTO Result { get; set; }
    }
}
