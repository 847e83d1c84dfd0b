/*
 * Printing and document output contract. Documents are printed or previewed by id, templates and
 * labels are tried out through sample overloads, summaries and close-outs are printed, and labels
 * go to a printer or are exported as CSV. Invoices are emailed in two steps: fetch the options,
 * then send them.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Infrastructure.System;
using System.Collections.Generic;
using System.Drawing.Printing;

using CALVILIO.POS.Bus.Reporting.DTOs;
using System.Net.Mail;
using CALVILIO.POS.ApplicationCore.UI;
using PrintLabelOptionsDTO = CALVILIO.POS.Bus.Printing.DTOs.PrintLabelOptionsDTO;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IPrintFacade
    {
        /// <summary>
        /// These calls take only an id, so the printer and template are not chosen by the caller;
        /// PrintInvoiceOnPrinter passes both explicitly.
        /// </summary>
        void PrintTicket(int ticketId);
        void PrintInvoice(int invoiceId);
        void PrintDeliveryNote(int deliveryNoteId);
        void PrintSalesOrder(int orderId);
        void PrintInvoiceOnPrinter(int invoiceId, string printer, int templateId);

        /// <summary>
        /// Previews return a PrintPreviewDTO instead of printing; GetDocumentPreview takes a
        /// generic document id.
        /// </summary>
        PrintPreviewDTO GetDocumentPreview(int id);
        PrintPreviewDTO GetInvoicePreview(int invoiceId);
        PrintPreviewDTO GetDeliveryNotePreview(int deliveryNoteId);
        PrintPreviewDTO GetSalesOrderPreview(int orderId);

        /// <summary>
        /// There is one overload per template or label DTO kind, each sent to the named printer.
        /// </summary>
        void PrintSample(string printerName, RdlTemplateForEditionDTO template);
        void PrintSample(string printerName, EscPosTemplateForEditionDTO template);
        void PrintSample(string printerName, PrintTemplateInListDTO template);
        void PrintSample(string printerName, SampleLabelDTO label);
        
        PrintPreviewDTO GetSamplePrintPreview(RdlTemplateForEditionDTO template);
        PrintPreviewDTO GetSamplePrintPreview(EscPosTemplateForEditionDTO template);
        PrintPreviewDTO GetSamplePrintPreview(PrintTemplateInListDTO template);

       
        void PrintSummary(IEnumerable<InvoiceInListDTO> tickets, InvoicesSummaryDTO summary);
        void PrintPosCloseOut(int posCloseOutId);
        void PrintTrainingSession(int summaryId);
        void PrintSystemCloseOut(int number);
        void PrintLabel(string printerName, int eplLabelId, ProductLabelDTO[] labels);
        void PrintLabel(string printerName, int labelId, int priceListId, PurchasedOrProducedProductLabelDTO[] products);
        /// <summary>
        /// CSV export of labels; the purchased-or-produced variant also needs a price list id, as
        /// its PrintLabel counterpart does.
        /// </summary>
        CsvLabelsFormatDTO PrintLabelsToCsvFormat(ProductLabelDTO[] labels);
        CsvLabelsFormatDTO PrintLabelsToCsvFormat(PurchasedOrProducedProductLabelDTO[] labels, int priceListId);
        PrintLabelOptionsDTO GetPrintLabelOptions();
        void PrintSummary(IEnumerable<DeliveryNoteInListDTO> deliveryNotes, DeliveryNotesSummaryDTO summary);
        /// <summary>
        /// Email is two-step: first get the options for an invoice, then pass them to SendEmail.
        /// </summary>
        DocumentEmailOptionsDTO GetInvoiceEmailOptions(int invoiceId);
        SendDocumentEmailResultDTO SendEmail(DocumentEmailOptionsDTO invoice);
        PrintInvoiceOptionsDTO GetPrintInvoiceOptions();
    }
}
