/*
 * Prints kitchen output to a named printer: the order, cancellation and summary of a
 * PrinterPreparation, and KitchenMessage texts, each with a matching method that returns a
 * PrintPreview.
 */
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Kitchen.Displays;

namespace CALVILIO.POS.Domain.Services
{
    public interface IKitchenPrintingService
    {
        void PrintOrder(PrinterPreparation preparation, string printerName);

        void PrintCancellation(PrinterPreparation preparation, string printerName);

        void PrintMessage(KitchenMessage message, string printerName);

        /// <summary>
        /// Takes PreparationPrintData instead of a PrinterPreparation and has no preview
        /// counterpart.
        /// </summary>
        void PrintPreparation(PreparationPrintData preparation, string printerName);

        PrintPreview GetMessagePreview(KitchenMessage message);

        PrintPreview GetCancellationPreview(PrinterPreparation preparation);

        PrintPreview GetOrderPreview(PrinterPreparation preparation);

        void PrintSummary(PrinterPreparation preparation, string printerName);

        PrintPreview GetSummaryPreview(PrinterPreparation preparation);
    }
}
