/*
 * Empty reply to PrintSampleLabelRequest, adding no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintSampleLabelResponse : AbstractMessage
    {

        public PrintSampleLabelResponse()
        {
        }
    }
}
