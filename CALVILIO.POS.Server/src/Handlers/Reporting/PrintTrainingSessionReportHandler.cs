/*
 * Builds a training session report for the sender's point of sale through the training session
 * service, prints it on that point of sale's basic invoice printer, and registers an audit event
 * whose details are the printed preview.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintTrainingSessionReportHandler : AutoCommitMessageHandler<PrintTrainingSessionReportRequest>
{
    private readonly IAuditEventDAO dao;
    private readonly IPosRepository posRepository;
    private readonly ITrainingSessionService service;
    private readonly IAccountingReportPrintingService printingService;

    public PrintTrainingSessionReportHandler(IAuditEventDAO dao,
        IPosRepository posRepository,
        ITrainingSessionService service,
        IAccountingReportPrintingService printingService)
    {
        this.dao = dao;
        this.posRepository = posRepository;
        this.service = service;
        this.printingService = printingService;
    }

    protected override AbstractMessage Process(PrintTrainingSessionReportRequest request)
    {
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        // The report is built on each request from the point of sale, not read from a stored
        // summary.
        var report = service.BuildReport(pos);
        printingService.PrintTrainingSessionReport(report, pos.BasicInvoiceOptions.PrinterName);

        // Auditing follows printing, so a print failure leaves no audit entry.
        dao.Register(Audit.Event(POS_PrintTrainingSession, request)
            .Text(Res.Msg.MSG_TRAINING_SESSION_PRINTED, Audit.String(pos))
            .Details(printingService.GetTrainingSessionPreview(report)));

        return new PrintTrainingSessionReportResponse();
    }
}
