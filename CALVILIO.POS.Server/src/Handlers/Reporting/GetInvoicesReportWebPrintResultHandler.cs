/*
 * Turns an invoices report into ESC/POS printer bytes and returns a key to them instead of the
 * bytes. The request's invoices and summary become a preview through the printing service. The
 * printer converts the preview to bytes, which are stored under a fresh GUID.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetInvoicesReportWebPrintResultHandler(IEscPosReportPrintingService service, IWebPrintResultStore store, IEscPosPrinter printer) : AutoCommitMessageHandler<GetInvoicesReportWebPrintResultRequest>
{
    protected override AbstractMessage Process(GetInvoicesReportWebPrintResultRequest request)
    {
        var data = new InvoicesReportPrintData(request.Invoices, request.Summary);
        var preview = service.GetTicketLogBookPreview(data);
        var bytes = printer.GetBytes("ignored", preview);
        var id = Guid.NewGuid();

        // The response carries this GUID's string form as Data, so any later lookup in the store
        // must use that same key.
        store.Store(id, bytes);

        return new GetInvoicesReportWebPrintResultResponse()
        {
            Result = new WebPrintResultDTO()
            {
                DocumentType = WebPrintResultType.EscPos,
                Filename = "InvoicesReport.escpos",
                Data = id.ToString()
            }
        };
    }
}
