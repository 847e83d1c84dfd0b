/*
 * Reprints a stored system close-out, found by the id in the request, by sending its saved Preview
 * text to the requesting point of sale's basic invoice printer.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintSystemCloseOutHandler : AutoCommitMessageHandler<PrintSystemCloseOutRequest>
{
    private readonly ISystemCloseOutRepository closeOutRepository;
    private readonly IPosRepository posRepository;
    private readonly IAccountingReportPrintingService printingService;

    public PrintSystemCloseOutHandler(ISystemCloseOutRepository closeOutRepository,
        IPosRepository posRepository,
        IAccountingReportPrintingService printingService)
    {
        this.closeOutRepository = closeOutRepository;
        this.printingService = printingService;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(PrintSystemCloseOutRequest request)
    {
        var closeOut = closeOutRepository.FindById(request.SystemCloseOutId);
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        // No report is rebuilt and no audit event is written; the text printed is exactly what the
        // close-out stored in Preview.
        printingService.PrintPreview(pos.BasicInvoiceOptions.PrinterName, closeOut.Preview);
        return new PrintSystemCloseOutResponse();
    }
}
