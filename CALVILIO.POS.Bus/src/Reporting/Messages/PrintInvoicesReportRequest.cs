/*
 * A request that carries the invoice rows and summary inside the message instead of an id. Both
 * are non-null after construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintInvoicesReportRequest : AbstractMessage
    {
        public PrintInvoicesReportRequest()
        {
            this.Invoices = new InvoiceInListDTO[0];
            this.Summary = new InvoicesSummaryDTO();
        }

        public InvoiceInListDTO[] Invoices { get; set; }
        public InvoicesSummaryDTO Summary { get; set; }
    }

}
