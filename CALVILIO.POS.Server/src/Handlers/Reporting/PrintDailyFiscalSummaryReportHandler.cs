/*
 * Builds the daily fiscal summary for a date range and a set of POS groups, and prints it on the
 * sender point of sale's basic invoice printer. It skips printing when the report holds no
 * summaries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class PrintDailyFiscalSummaryReportHandler : AutoCommitMessageHandler<PrintDailyFiscalSummaryReportRequest>
{
    private readonly IPosRepository posRepository;
    private readonly IReportService reportService;
    private readonly IEscPosReportPrintingService printingService;

    public PrintDailyFiscalSummaryReportHandler(IPosRepository posRepository, IReportService reportService, IEscPosReportPrintingService printingService)
    {
        this.posRepository = posRepository;
        this.reportService = reportService;
        this.printingService = printingService;
    }

    protected override AbstractMessage Process(PrintDailyFiscalSummaryReportRequest request)
    {
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        var report = reportService.GetDailyFiscalSummaryReport(request.From, request.To, request.PosGroupsIds);
        // An empty Summaries array still yields a normal response: nothing is printed and no error
        // is raised.
        if(report.Summaries.Length != 0)
        {
            // PrintTickets is passed through unchanged to the print data.
            var data = new FiscalReportPrintData(report, request.PrintTickets);
            printingService.PrintDailyFiscalSummary(data, pos.BasicInvoiceOptions.PrinterName);
        }
        return new PrintDailyFiscalSummaryReportResponse();
    }
}
