/*
 * Prints a CashTransaction to a named printer or returns its preview as a string.
 */
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Services;

public interface ICashTransactionPrintingService
{
    void PrintCashTransaction(CashTransaction cashTransaction, string printerName);

    string GetCashTransactionPrintPreview(CashTransaction cashTransaction);
}
