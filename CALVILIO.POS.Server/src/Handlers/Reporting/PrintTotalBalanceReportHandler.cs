/*
 * Serves a total balance print request: it loads the sending user and terminal, has the generator
 * build the total balance, and sends it to that terminal's printer. It then writes an audit event
 * whose details hold the text preview of the same report object. Finally it returns a new response
 * object.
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

/// <summary>
/// Generates and prints the total balance for the sender's terminal and user, then audits it with
/// the printed preview.
/// </summary>
public class PrintTotalBalanceReportHandler : AutoCommitMessageHandler<PrintTotalBalanceReportRequest>
{
    /// <summary>
    /// The repositories resolve the sender, the generator builds the report, and the printing
    /// service both prints it and renders the audit preview.
    /// </summary>
    private readonly IAuditEventDAO auditory;
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;
    private readonly IBalanceReportGenerator balanceGenerator;
    private readonly IAccountingReportPrintingService reportPrintingService;

    public PrintTotalBalanceReportHandler(IAuditEventDAO auditory,
        IUserRepository userRepository,
        IPosRepository posRepository,
        IBalanceReportGenerator balanceGenerator,
        IAccountingReportPrintingService reportPrintingService)
    {
        this.auditory = auditory;
        this.userRepository = userRepository;
        this.posRepository = posRepository;
        this.balanceGenerator = balanceGenerator;
        this.reportPrintingService = reportPrintingService;
    }

    protected override AbstractMessage Process(PrintTotalBalanceReportRequest request)
    {
        // Value throws when the request lacks either sender id, before any report is generated.
        var user = userRepository.FindById(request.Sender.UserId.Value);
        var pos = posRepository.FindById(request.Sender.PosId.Value);

        // Unlike the partial balance handler, no terminal timestamp is updated after generating.
        var report = balanceGenerator.GenerateTotal(pos, user);
        // The printer name comes from the terminal's basic invoice options, so each terminal
        // prints to its own configured printer.
        reportPrintingService.PrintTotalBalance(report, pos.BasicInvoiceOptions.PrinterName);

        // Registered only after printing returns, so a failed print leaves no audit entry.
        auditory.Register(Audit.Event(POS_PrintTotalBalance, request)
            .Text(Res.Msg.MSG_TOTAL_BALANCE_PRINTED, Audit.String(pos))
            .Details(reportPrintingService.GetTotalBalancePrintPreview(report)));

        return new PrintTotalBalanceReportResponse();
    }
}
