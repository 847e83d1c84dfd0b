/*
 * Empty reply to PrintStoredSampleRequest, also without the TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    public class PrintStoredSampleResponse : AbstractMessage
    {
        public PrintStoredSampleResponse()
        {
        }
    }
}
