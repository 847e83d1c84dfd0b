/*
 * Prints a cash-control status slip at the sender's point of sale. The handler loads the sending
 * user, the point of sale and the company. It combines their names and fiscal data with the coin,
 * note, change and total values carried in the request, and sends that report to the point of
 * sale's basic invoice printer. It then audits the print, attaching a text preview rebuilt from
 * the same report object.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static System.Array;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintCashControlStatusHandler : AutoCommitMessageHandler<PrintCashControlStatusRequest>
{
    private readonly IAuditEventDAO auditory;
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;
    private readonly ICompanyRepository companyRepository;

    private readonly IAccountingReportPrintingService printingService;

    public PrintCashControlStatusHandler(
        IAuditEventDAO auditory,
        IUserRepository userRepository,
        IPosRepository posRepository,
        IAccountingReportPrintingService printingService,
        ICompanyRepository companyRepository)
    {
        this.auditory = auditory;
        this.userRepository = userRepository;
        this.posRepository = posRepository;
        this.printingService = printingService;
        this.companyRepository = companyRepository;
    }

    protected override AbstractMessage Process(PrintCashControlStatusRequest request)
    {
        // Both sender ids are read with .Value, so a request lacking a user id or a point-of-sale
        // id fails here, before anything is printed.
        var user = userRepository.FindById(request.Sender.UserId.Value);
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        var company = companyRepository.Get();

        // Date is the current system time truncated to whole seconds; the counted amounts are
        // copied as they are from the request's Status.
        var cashControlStatus = new CashControlStatusReport
        {
            FiscalName = company.FiscalName,
            Cif = company.Cif,
            Date = SystemTime.NowTruncToSeconds(),
            UserName = user.Name,
            PosName = pos.Name,
            CoinsValues = request.Status.CoinsValues,
            NotesValues = request.Status.NotesValues,
            RemainingChange = request.Status.RemainingChange,
            TotalValues = request.Status.TotalValues,
        };

        printingService.PrintCashControlStatus(cashControlStatus, pos.BasicInvoiceOptions.PrinterName);
        // The audit details come from the same cashControlStatus instance that was printed, so the
        // stored preview matches the printed slip.
        auditory.Register(Audit.Event(POS_PrintCashControlReport, request)
            .Text(Res.Msg.MSG_CASH_CONTROL_REPORT_PRINTED, Audit.String(pos))
            .Details(printingService.GetCashControlStatusPreview(cashControlStatus)));

        return new PrintCashControlStatusResponse();
    }
}
