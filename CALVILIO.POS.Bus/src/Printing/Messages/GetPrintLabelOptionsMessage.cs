/*
 * Request and response pair for label print options. The request has no fields and an empty
 * constructor. The response starts with a new PrintLabelOptionsDTO, so Options is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetPrintLabelOptionsRequest : AbstractMessage
    {
        public GetPrintLabelOptionsRequest()
        {
        }
    }

    [TypeScriptMessage]
    public class GetPrintLabelOptionsResponse : AbstractMessage
    {
        public GetPrintLabelOptionsResponse()
        {
            Options = new PrintLabelOptionsDTO();
        }

        public PrintLabelOptionsDTO Options { get; set; }
    }
}
