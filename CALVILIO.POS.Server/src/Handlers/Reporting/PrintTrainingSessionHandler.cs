/*
 * Reprints a saved training-session summary, found by the id in the request, on the sender point
 * of sale's basic invoice printer.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintTrainingSessionHandler : AutoCommitMessageHandler<PrintTrainingSessionRequest>
{
    private readonly ITrainingSessionRepository repository;
    private readonly IPosRepository posRepository;
    private readonly IAccountingReportPrintingService printingService;

    public PrintTrainingSessionHandler(ITrainingSessionRepository repository,
        IPosRepository posRepository,
        IAccountingReportPrintingService printingService)
    {
        this.repository = repository;
        this.printingService = printingService;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(PrintTrainingSessionRequest request)
    {
        var summary = repository.FindById(request.SummaryId);
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        // Only the stored Preview text is printed: the summary is not rebuilt, and no audit event
        // is recorded.
        printingService.PrintPreview(pos.BasicInvoiceOptions.PrinterName, summary.Preview);
        return new PrintTrainingSessionResponse();
    }
}
