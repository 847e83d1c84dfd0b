/*
 * Prints a partial balance for the sender's point of sale. The balance generator builds the report
 * from the point of sale and the user, and the accounting printing service prints it on the basic
 * invoice printer. The point of sale is then stamped with the current time as its last partial
 * balance. Finally, an audit event stores the report's printed preview.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using static System.Array;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintPartialBalanceReportHandler : AutoCommitMessageHandler<PrintPartialBalanceReportRequest>
{
    private readonly IAuditEventDAO dao;
    private readonly IPosRepository posRepository;
    private readonly IUserRepository userRepository;
    private readonly IAccountingReportPrintingService reportPrintingService;
    private readonly IBalanceReportGenerator balanceGenerator;

    public PrintPartialBalanceReportHandler(IAuditEventDAO dao,
        IPosRepository posRepository,
        IUserRepository userRepository,
        IAccountingReportPrintingService reportPrintingService,
        IBalanceReportGenerator balanceGenerator)
    {
        this.dao = dao;
        this.posRepository = posRepository;
        this.userRepository = userRepository;
        this.reportPrintingService = reportPrintingService;
        this.balanceGenerator = balanceGenerator;
    }

    protected override AbstractMessage Process(PrintPartialBalanceReportRequest request)
    {
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        var user = userRepository.FindById(request.Sender.UserId.Value);

        // GeneratePartial receives both the point of sale and the user loaded from the sender ids.
        var report = balanceGenerator.GeneratePartial(pos, user);
        reportPrintingService.PrintPartialBalance(report, pos.BasicInvoiceOptions.PrinterName);

        // The timestamp is set only after printing returns, so a failed print does not update it.
        pos.LastPartialBalanceWasAt(SystemTime.Now());
        // The details hold the preview text of the same report that was printed.
        dao.Register(Audit.Event(POS_PrintPartialBalance, request)
            .Text(Res.Msg.MSG_PARTIAL_BALANCE_PRINTED, Audit.String(pos))
            .Details(reportPrintingService.GetPartialBalancePrintPreview(report)));

        return new PrintPartialBalanceReportResponse();
    }
}
