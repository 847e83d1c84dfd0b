/*
 * Prints three reports to a named ESC/POS printer: the ticket log book, the daily fiscal summary
 * and the delivery notes log book. The same three reports can also be rendered as string previews
 * without printing.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IEscPosReportPrintingService
    {
        void PrintTicketLogBook(InvoicesReportPrintData report, string printerName);
        void PrintDailyFiscalSummary(FiscalReportPrintData report, string printerName);
        void PrintDeliveryNotesLogBook(DeliveryNotesReportPrintData deliveryNotesReportPrintData, string printerName);

        string GetDailyFiscalSummaryPreview(FiscalReportPrintData report);
        string GetTicketLogBookPreview(InvoicesReportPrintData report);
        string GetDeliveryNotesLogBookPreview(DeliveryNotesReportPrintData deliveryNotesReportPrintData);
    }
}
