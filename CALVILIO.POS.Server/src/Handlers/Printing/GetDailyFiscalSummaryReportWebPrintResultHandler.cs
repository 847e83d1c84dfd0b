/*
 * Renders the daily fiscal summary report as ESC/POS bytes and hands them back by reference. The
 * report service builds the report for the date range and POS groups, it is wrapped with the
 * PrintTickets flag into print data, the ESC/POS report printing service turns that into a
 * preview, and the printer turns the preview into bytes. The bytes are kept in the web print
 * result store, and the response carries only the key under which they were saved.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetDailyFiscalSummaryReportWebPrintResultHandler : AutoCommitMessageHandler<GetDailyFiscalSummaryReportWebPrintResultRequest>
{
    private readonly IReportService reportService;
    private readonly IEscPosReportPrintingService printingService;
    private readonly IWebPrintResultStore store;
    private readonly IEscPosPrinter printer;

    public GetDailyFiscalSummaryReportWebPrintResultHandler(IReportService reportService, IEscPosReportPrintingService printingService, IWebPrintResultStore store, IEscPosPrinter printer)
    {
        this.reportService = reportService;
        this.printingService = printingService;
        this.store = store;
        this.printer = printer;
    }

    protected override AbstractMessage Process(GetDailyFiscalSummaryReportWebPrintResultRequest request)
    {
        var data = new FiscalReportPrintData(reportService.GetDailyFiscalSummaryReport(request.From, request.To, request.PosGroupsIds),
            request.PrintTickets);
        var print = printingService.GetDailyFiscalSummaryPreview(data);
        var bytes = printer.GetBytes("ignored", print);
        // A new GUID is made on each call, so two identical requests store two separate entries.
        // The response's Data field holds this GUID as text, the same key passed to store.Store.
        var guid = Guid.NewGuid();
        store.Store(guid, bytes);

        return new GetDailyFiscalSummaryReportWebPrintResultResponse
        {
            Result = new WebPrintResultDTO
            {
                DocumentType = WebPrintResultType.EscPos,
                Filename = "FiscalReport.escpos",
                Data = guid.ToString()
            }
        };
    }
}
