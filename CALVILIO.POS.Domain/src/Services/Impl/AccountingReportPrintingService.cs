/*
 * Turns accounting reports into printed tickets or preview text by pairing each report kind with a
 * fixed template name. Every print and preview method reads the default language code from the
 * injected language store at call time, wraps the report in a new DocumentDataSource and hands
 * template, language and data to the PrintingServiceBase helpers. Print methods also pass the
 * target printer name, while preview methods return the helper's string instead. Balance reports
 * serve both the total and the partial variants, which differ only in template.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Infrastructure;

namespace CALVILIO.POS.Domain.Services.Impl
{
	public class AccountingReportPrintingService : PrintingServiceBase, IAccountingReportPrintingService
	{
		/// <summary>
		/// Template names given to the base helpers. The total and partial balance methods both
		/// take BalanceReport, so the constant chosen here is all that decides which layout is
		/// used.
		/// </summary>
		private const string PARTIAL_REPORT_TEMPLATE_NAME = "Report_PartialBalance";
		private const string TOTAL_REPORT_TEMPLATE_NAME = "Report_TotalBalance";
		private const string SYSTEM_CLOSE_OUT_REPORT_TEMPLATE_NAME = "Report_SystemCloseOut";
		private const string CASH_CONTROL_REPORT_TEMPLATE_NAME = "Report_CashControl";
		private const string TRAINING_SESSION_REPORT_TEMPLATE_NAME = "Report_TrainingSession";


		/// <summary>
		/// Queried on every call instead of being cached once, so a change of default language
		/// applies to the next print or preview.
		/// </summary>
		private readonly IDefaultApplicationLanguageStore languageStore;

		/// <summary>
		/// The document builder and printer are passed straight to the base class, and only the
		/// language store is kept here.
		/// </summary>
		public AccountingReportPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer, IDefaultApplicationLanguageStore languageStore)
				: base(documentBuilder, printer)
		{
			this.languageStore = languageStore;
		}

		public void PrintTotalBalance(BalanceReport report, string printerName)
		{
			PrintFromTemplateFile(TOTAL_REPORT_TEMPLATE_NAME, printerName, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public void PrintPartialBalance(BalanceReport report, string printerName)
		{
			PrintFromTemplateFile(PARTIAL_REPORT_TEMPLATE_NAME, printerName, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public void PrintSystemCloseOutReport(SystemCloseOutReport report, string printerName)
		{
			PrintFromTemplateFile(SYSTEM_CLOSE_OUT_REPORT_TEMPLATE_NAME, printerName, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public void PrintCashControlStatus(CashControlStatusReport report, string printerName)
		{
			PrintFromTemplateFile(CASH_CONTROL_REPORT_TEMPLATE_NAME, printerName, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public void PrintTrainingSessionReport(TrainingSessionReport report, string printerName)
		{
			PrintFromTemplateFile(TRAINING_SESSION_REPORT_TEMPLATE_NAME, printerName, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public string GetTotalBalancePrintPreview(BalanceReport report)
		{
			return GetPrintPreviewFromTemplateFile(TOTAL_REPORT_TEMPLATE_NAME, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public string GetCashControlStatusPreview(CashControlStatusReport report)
		{
			return GetPrintPreviewFromTemplateFile(CASH_CONTROL_REPORT_TEMPLATE_NAME, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public string GetPartialBalancePrintPreview(BalanceReport report)
		{
			return GetPrintPreviewFromTemplateFile(PARTIAL_REPORT_TEMPLATE_NAME, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public string GetSystemCloseOutPreview(SystemCloseOutReport report)
		{
			return GetPrintPreviewFromTemplateFile(SYSTEM_CLOSE_OUT_REPORT_TEMPLATE_NAME, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}

		public string GetTrainingSessionPreview(TrainingSessionReport report)
		{
			return GetPrintPreviewFromTemplateFile(TRAINING_SESSION_REPORT_TEMPLATE_NAME, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(report));
		}
	}
}
