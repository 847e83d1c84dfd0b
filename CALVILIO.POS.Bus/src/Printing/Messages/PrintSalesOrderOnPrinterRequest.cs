/*
 * Request to print a sales order on a named printer using a chosen template; both ids start at
 * zero, and Printer and ContentReplacement start as empty strings.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintSalesOrderOnPrinterRequest : AbstractMessage
    {
        public PrintSalesOrderOnPrinterRequest()
        {
            SalesOrderId = 0;
            TemplateId = 0;
            Printer = string.Empty;
            ContentReplacement = string.Empty;
        }

        public int SalesOrderId { get; set; }
        public int TemplateId { get; set; }
        public string Printer { get; set; }
        public string ContentReplacement { get; set; }
    }
}
