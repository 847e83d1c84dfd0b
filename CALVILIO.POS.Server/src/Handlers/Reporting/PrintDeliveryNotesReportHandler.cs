/*
 * Prints a delivery-notes log book from the notes and summary sent in the request, on the printer
 * set in the sender point of sale's delivery note options.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintDeliveryNotesReportHandler : AbstractMessageHandler<PrintDeliveryNotesReportRequest>
{
    private readonly IEscPosReportPrintingService service;
    private readonly IPosRepository repository;

    public PrintDeliveryNotesReportHandler(IEscPosReportPrintingService service, IPosRepository repository)
    {
        this.service = service;
        this.repository = repository;
    }

    public override AbstractMessage Handle(PrintDeliveryNotesReportRequest message)
    {
        // This handler overrides Handle and opens its own transaction on the current unit of work.
        // Commit runs only after printing returns, so a printing exception leaves the using block
        // without committing.
        using (var @tx = UnitOfWork.Current.BeginTransaction())
        {
            var pos = repository.FindById(message.Sender.PosId.Value);
            var data = new DeliveryNotesReportPrintData(message.DeliveryNotes, message.Summary);
            service.PrintDeliveryNotesLogBook(data, pos.DeliveryNoteOptions.PrinterName);
            tx.Commit();
            return new PrintDeliveryNotesReportResponse();
        }
    }
}
