/*
 * Prints a ticket log book for the invoices and summary carried in the request, within a
 * transaction the handler opens and commits itself.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintInvoicesReportHandler : AbstractMessageHandler<PrintInvoicesReportRequest>
{
    private readonly IEscPosReportPrintingService service;
    private readonly IPosRepository repository;

    public PrintInvoicesReportHandler(IEscPosReportPrintingService service, IPosRepository repository)
    {
        this.service = service;
        this.repository = repository;
    }

    public override AbstractMessage Handle(PrintInvoicesReportRequest message)
    {
        using (var @tx = UnitOfWork.Current.BeginTransaction())
        {
            var pos = repository.FindById(message.Sender.PosId.Value);
            var data = new InvoicesReportPrintData(message.Invoices, message.Summary);
            // Invoice log books go to the basic invoice printer, whereas delivery-note log books
            // use the delivery note printer. The transaction commits only after this call returns.
            service.PrintTicketLogBook(data, pos.BasicInvoiceOptions.PrinterName);
            tx.Commit();
            return new PrintInvoicesReportResponse();
        }
    }
}
