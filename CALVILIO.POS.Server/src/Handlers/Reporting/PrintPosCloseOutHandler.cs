/*
 * Reprints a stored point-of-sale close-out by sending its saved balance report preview to the
 * sender point of sale's basic invoice printer. Nothing is regenerated or audited.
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

public class PrintPosCloseOutHandler : AutoCommitMessageHandler<PrintPosCloseOutRequest>
{
    private readonly IPosCloseOutRepository closeOutRepository;
    private readonly IPosRepository posRepository;
    private readonly IAccountingReportPrintingService printingService;

    public PrintPosCloseOutHandler(IPosCloseOutRepository closeOutRepository,
        IPosRepository posRepository,
        IAccountingReportPrintingService printingService)
    {
        this.closeOutRepository = closeOutRepository;
        this.printingService = printingService;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(PrintPosCloseOutRequest request)
    {
        var closeOut = closeOutRepository.FindById(request.PosCloseOutId);
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        // The printed text is the preview already kept on the close-out, so the reprint shows the
        // figures as saved, not current data. PrintPreview takes the printer name first, then the
        // content.
        printingService.PrintPreview(pos.BasicInvoiceOptions.PrinterName, closeOut.BalanceReportPreview);
        return new PrintPosCloseOutResponse();
    }
}
