/*
 * Pairs each accounting report (total and partial balance, system close-out, cash control status,
 * training session) with a Print method that takes a printer name and a Get…Preview method that
 * returns a string.
 */
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Services;

public interface IAccountingReportPrintingService
{
    /// <summary>
    /// Takes a preview string, the type the Get…Preview methods return, instead of a report object.
    /// </summary>
    void PrintPreview(string printerName, string preview);

    void PrintTotalBalance(BalanceReport report, string printerName);

    void PrintPartialBalance(BalanceReport report, string printerName);

    void PrintSystemCloseOutReport(SystemCloseOutReport report, string printerName);

    void PrintCashControlStatus(CashControlStatusReport report, string printerName);

    void PrintTrainingSessionReport(TrainingSessionReport report, string printerName);

    string GetTotalBalancePrintPreview(BalanceReport report);

    string GetCashControlStatusPreview(CashControlStatusReport report);

    string GetPartialBalancePrintPreview(BalanceReport report);

    string GetSystemCloseOutPreview(SystemCloseOutReport report);

    string GetTrainingSessionPreview(TrainingSessionReport report);
}
