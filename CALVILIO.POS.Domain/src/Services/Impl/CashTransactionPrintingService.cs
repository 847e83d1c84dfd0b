/*
 * Prints a cash transaction or builds a text preview of it, both from the same template, with the
 * transaction passed as the data source "data" and the default language code read fresh on each
 * call. Rendering and sending to the printer are left to the base class.
 */
#nullable enable

using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Infrastructure;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class CashTransactionPrintingService : PrintingServiceBase, ICashTransactionPrintingService
    {
        /// <summary>
        /// Shared by printing and preview, so both always use the same layout.
        /// </summary>
        private const string CASH_TRANSACTION_TEMPLATE_NAME = "CashTransaction_42";
        private readonly IDefaultApplicationLanguageStore languageStore;

        public CashTransactionPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer, IDefaultApplicationLanguageStore languageStore)
            : base(documentBuilder, printer)
        {
            this.languageStore = languageStore;
        }

        public void PrintCashTransaction(CashTransaction cashTransaction, string printerName)
        {
            PrintFromTemplateFile(
                CASH_TRANSACTION_TEMPLATE_NAME,
                printerName,
                this.languageStore.GetDefaultLanguageCode(),
                new DocumentDataSource("data", cashTransaction));
        }

        public string GetCashTransactionPrintPreview(CashTransaction cashTransaction)
        {
            // Same inputs as printing minus the printer name; returns the result instead of
            // sending it.
            return GetPrintPreviewFromTemplateFile(
                CASH_TRANSACTION_TEMPLATE_NAME,
                this.languageStore.GetDefaultLanguageCode(),
                new DocumentDataSource("data", cashTransaction));
        }
    }
}
