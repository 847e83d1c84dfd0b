/*
 * Empty reply to PrintSalesOrderOnPrinterRequest; it adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintSalesOrderOnPrinterResponse : AbstractMessage
    {
        public PrintSalesOrderOnPrinterResponse()
        {
        }
    }
}
