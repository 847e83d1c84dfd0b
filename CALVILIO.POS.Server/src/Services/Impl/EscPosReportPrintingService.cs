/*
 * Prints or previews three summary reports: ticket invoices, daily fiscal totals and delivery
 * notes. Each method passes a named template, the current language code and the report, wrapped in
 * a DocumentDataSource, to the PrintingServiceBase helpers.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Services.Impl;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class EscPosReportPrintingService : PrintingServiceBase, IEscPosReportPrintingService
	{
		/// <summary>
		/// These names pick the template file that the base class loads. A report's print and its
		/// preview use the same name, so the preview matches the printed layout.
		/// </summary>
		public const string TICKET_REPORT_TEMPLATE_NAME = "Report_InvoiceSummary";
		public const string FISCAL_REPORT_TEMPLATE_NAME = "Report_FiscalSummary";
		public const string DELIVERY_NOTES_REPORT_TEMPLATE_NAME = "Report_DeliveryNotesSummary";

		public EscPosReportPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer) : base(documentBuilder, printer)
		{
		}

		public void PrintTicketLogBook(InvoicesReportPrintData report, string printerName)
		{
			// The language comes from Localize when the call is made, not from the report data.
			PrintFromTemplateFile(TICKET_REPORT_TEMPLATE_NAME, printerName, Localize.CurrentLanguageCode, new DocumentDataSource(report));
		}

		public string GetTicketLogBookPreview(InvoicesReportPrintData report)
		{
			return GetPrintPreviewFromTemplateFile(TICKET_REPORT_TEMPLATE_NAME, Localize.CurrentLanguageCode, new DocumentDataSource(report));
		}

		public void PrintDailyFiscalSummary(FiscalReportPrintData report, string printerName)
		{
			PrintFromTemplateFile(FISCAL_REPORT_TEMPLATE_NAME, printerName, Localize.CurrentLanguageCode, new DocumentDataSource(report));
		}

		public string GetDailyFiscalSummaryPreview(FiscalReportPrintData report)
		{
			return GetPrintPreviewFromTemplateFile(FISCAL_REPORT_TEMPLATE_NAME, Localize.CurrentLanguageCode, new DocumentDataSource(report));
		}

		public void PrintDeliveryNotesLogBook(DeliveryNotesReportPrintData report, string printerName)
		{
			PrintFromTemplateFile(DELIVERY_NOTES_REPORT_TEMPLATE_NAME, printerName, Localize.CurrentLanguageCode, new DocumentDataSource(report));
		}

		public string GetDeliveryNotesLogBookPreview(DeliveryNotesReportPrintData report)
		{
			return GetPrintPreviewFromTemplateFile(DELIVERY_NOTES_REPORT_TEMPLATE_NAME, Localize.CurrentLanguageCode, new DocumentDataSource(report));
		}
	}
}
