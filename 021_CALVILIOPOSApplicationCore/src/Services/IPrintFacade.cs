using CALVILIO.POS.Bus.Printing.Contracts;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Contracts;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Declarations;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Infrastructure.Services;
using CALVILIO.POS.Infrastructure.Services.ErrorHandling;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Printing;
using System.Collections.Generic;
using System.Drawing.Printing;

using CALVILIO.POS.Infrastructure.Printing.Invoices;
using CALVILIO.POS.Bus.SystemManagement.Extensions;
using CALVILIO.POS.Infrastructure.Printing.PosCloseOuts;
using CALVILIO.POS.Infrastructure.Printing.TrainingSessions;
using CALVILIO.POS.Infrastructure.Printing.SystemCloseOuts;
using CALVILIO.POS.Infrastructure.Printing.Labels;
using CALVILIO.POS.Bus.Reporting.Contracts;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Infrastructure.Services.Reporting;
using CALVILIO.POS.Infrastructure.Printing.DeliveryNotes;
using CALVILIO.POS.Infrastructure.Printing.Samples;
using CALVILIO.POS.Infrastructure.Printing.Previews;
using CALVILIO.POS.Infrastructure.System.Printing.Factory;
using CALVILIO.POS.Infrastructure.System.Printing.Settings;
using CALVILIO.POS.Infrastructure.Services.Printing;
using CALVILIO.POS.Infrastructure.System.Printing.Templates;
using CALVILIO.POS.Infrastructure.Services.Sales;
using System.Net.Mail;
using CALVILIO.POS.Infrastructure.Services.Mailing;
using CALVILIO.POS.ApplicationCore.UI;

namespace CALVILIO.POS.ApplicationCore.Services
{
    /// <summary>
    /// Covers printing and previews of sales documents, template samples, summaries, labels and
    /// invoice email.
    /// </summary>
    public interface IPrintFacade
    {
        /// <summary>
        /// These print a stored document by its id.
        /// </summary>
        void PrintTicket(int ticketId);
        void PrintInvoice(int invoiceId);
        void PrintDeliveryNote(int deliveryNoteId);
        void PrintSalesOrder(int orderId);
        /// <summary>
        /// Prints with an explicit printer and template instead of the defaults that PrintInvoice
        /// uses.
        /// </summary>
        void PrintInvoiceOnPrinter(int invoiceId, string printer, int templateId);

        /// <summary>
        /// The preview methods return a PrintPreviewDTO and send nothing to a printer.
        /// </summary>
        PrintPreviewDTO GetDocumentPreview(int id);
        PrintPreviewDTO GetInvoicePreview(int invoiceId);
        PrintPreviewDTO GetDeliveryNotePreview(int deliveryNoteId);
        PrintPreviewDTO GetSalesOrderPreview(int orderId);

        /// <summary>
        /// There is one overload per template kind, and each prints a sample on the named printer.
        /// </summary>
        void PrintSample(string printerName, RdlTemplateForEditionDTO template);
        void PrintSample(string printerName, EscPosTemplateForEditionDTO template);
        void PrintSample(string printerName, PrintTemplateInListDTO template);
        void PrintSample(string printerName, SampleLabelDTO label);
        
        /// <summary>
        /// Previews a sample from a template's data without printing it.
        /// </summary>
        PrintPreviewDTO GetSamplePrintPreview(RdlTemplateForEditionDTO template);
        PrintPreviewDTO GetSamplePrintPreview(EscPosTemplateForEditionDTO template);
        PrintPreviewDTO GetSamplePrintPreview(PrintTemplateInListDTO template);

       
        /// <summary>
        /// This overload summarises invoices. A second overload below takes delivery notes.
        /// </summary>
        void PrintSummary(IEnumerable<InvoiceInListDTO> tickets, InvoicesSummaryDTO summary);
        void PrintPosCloseOut(int posCloseOutId);
        void PrintTrainingSession(int summaryId);
        void PrintSystemCloseOut(int number);
        /// <summary>
        /// Product labels are printed with an EPL label id. Purchased products also need a price
        /// list.
        /// </summary>
        void PrintLabel(string printerName, int eplLabelId, ProductLabelDTO[] labels);
        void PrintLabel(string printerName, int labelId, int priceListId, PurchasedProductLabelDTO[] products);
        /// <summary>
        /// Exports the labels as CSV instead of printing them.
        /// </summary>
        CsvLabelsFormatDTO PrintLabelsToCsvFormat(ProductLabelDTO[] labels);
        CsvLabelsFormatDTO PrintLabelsToCsvFormat(PurchasedProductLabelDTO[] labels, int priceListId);
        PrintLabelOptionsDTO GetPrintLabelOptions();
        void PrintSummary(IEnumerable<DeliveryNoteInListDTO> deliveryNotes, DeliveryNotesSummaryDTO summary);
        /// <summary>
        /// Gets the email options for an invoice, which SendEmail then takes back.
        /// </summary>
        InvoiceEmailOptionsDTO GetInvoiceEmailOptions(int invoiceId);
        SendInvoiceEmailResultDTO SendEmail(InvoiceEmailOptionsDTO invoice);
        PrintInvoiceOptionsDTO GetPrintInvoiceOptions();
    }
}
