/*
 * Request to print a SampleLabelDTO on the printer named by PrinterName; the name starts empty and
 * the label as a new default instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintSampleLabelRequest : AbstractMessage
    {
        public PrintSampleLabelRequest()
        {
            PrinterName = string.Empty;
            SampleLabel = new SampleLabelDTO();
        }

        public string PrinterName { get; set; }
        public SampleLabelDTO SampleLabel { get; set; }
    }
}
