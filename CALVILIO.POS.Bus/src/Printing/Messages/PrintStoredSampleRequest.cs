/*
 * Request to print a stored sample from CustomTemplateId on PrinterName; unlike the other messages
 * here, it has no TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    public class PrintStoredSampleRequest : AbstractMessage
    {
        public PrintStoredSampleRequest()
        {
            PrinterName = string.Empty;
            CustomTemplateId = 0;
        }

        public int CustomTemplateId { get; set; }

        public string PrinterName { get; set; }
    }
}
