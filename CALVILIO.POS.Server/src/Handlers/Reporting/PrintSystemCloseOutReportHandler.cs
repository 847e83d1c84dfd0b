/*
 * Prints the system close-out report for the current day of the sender point of sale's workplace.
 * It finds the currently open system close-out for that workplace and raises a domain error when
 * none exists. Otherwise it generates the report for that close-out and the sending user, and
 * prints it on the basic invoice printer. It then audits the print with the report number and the
 * report's preview.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintSystemCloseOutReportHandler : AutoCommitMessageHandler<PrintSystemCloseOutReportRequest>
{
    private readonly ISystemCloseOutRepository closeOutRepository;
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;
    private readonly IBalanceReportGenerator generator;
    private readonly IAccountingReportPrintingService printingService;
    private readonly IAuditEventDAO audit;

    public PrintSystemCloseOutReportHandler(ISystemCloseOutRepository closeOutRepository,
        IBalanceReportGenerator generator,
        IAuditEventDAO audit,
        IUserRepository userRepository,
        IPosRepository posRepository,
        IAccountingReportPrintingService printingService)
    {
        this.closeOutRepository = closeOutRepository;
        this.printingService = printingService;
        this.posRepository = posRepository;
        this.userRepository = userRepository;
        this.audit = audit;
        this.generator = generator;
    }

    protected override AbstractMessage Process(PrintSystemCloseOutReportRequest request)
    {
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        // The lookup is by the point of sale's workplace, so every point of sale in one workplace
        // resolves to the same current close-out.
        var closeOut = closeOutRepository.GetCurrentBy(pos.Workplace);
        if(closeOut == null)
        {
            // Raised before the user lookup and report generation, so nothing is printed or
            // audited when no day is open.
            throw new DomainException(Localize.Text(Res.Msg.MSG_THERE_IS_NOT_OPENED_DAY));
        }
        var user = userRepository.FindById(request.Sender.UserId.Value);

        var report = generator.GenerateSystem(closeOut, user);
        printingService.PrintSystemCloseOutReport(report, pos.BasicInvoiceOptions.PrinterName);
        // The audit text includes report.Number, taken from the freshly generated report, and the
        // details hold its preview.
        audit.Register(Audit.Event(System_PrintTotalBalance, request)
            .Text(Res.Msg.MSG_SYSTEM_REPORT_PRINTED, Audit.String(pos), report.Number)
            .Details(printingService.GetSystemCloseOutPreview(report)));

        return new PrintSystemCloseOutReportResponse();
    }
}
