/*
 * Builds print jobs for POS documents. Each method picks the document options or template for the
 * document, asks the data factory for a data context built from the document and that template,
 * and then has the options or template create the job with the shared ticket executor. The options
 * are chosen from the invoice's document type, or from a fixed type for other documents.
 */
using System;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.Domain.Factories.Impl
{
    public class PrintJobFactory : IPrintJobFactory
    {
        private readonly ITicketPrintJobExecutor executor;
        private readonly IDocumentPrintDataFactory dataFactory;

        public PrintJobFactory(IDocumentPrintDataFactory dataFactory, ITicketPrintJobExecutor executor)
        {
            this.executor = executor;
            this.dataFactory = dataFactory;
        }

        /// <summary>
        /// The caller supplies the template and printer directly, so the POS settings are not
        /// consulted; the data is built with the payment-changed flag false, and exactly one copy
        /// is printed.
        /// </summary>
        public PrintJob CreatePrintJob(string printerName, PrintTemplate template, Invoice invoice)
        {
            Check.Require(template != null, "template != null");
            Check.Require(invoice != null, "invoice != null");

            var dataContext = dataFactory.CreateFor(invoice, template, false);
            return template.CreatePrintJob(printerName, dataContext, 1, executor);
        }

        public PrintJob CreatePrintJob(Pos pos, Ticket ticket)
        {
            // Only tickets that are not frozen are accepted here.
            Check.Require(!ticket.IsFrozen, "No se puede imprimir un ticket que ya está cerrado. Debería imprimirse la factura o albarán asociado");

            var options = pos.TicketOptions;
            var dataContext = dataFactory.CreateFor(ticket, options.PrintTemplate, pos);
            // Ticket jobs use the template from the POS ticket options and the number of copies
            // configured there, and the data context is also given the POS.
            return options.CreatePrintJob(dataContext, executor, options.NumberOfCopies);
        }

        public PrintJob CreatePrintJob(Pos pos, SalesOrder salesOrder)
        {
            // Sales orders always use the basic-invoice options; cancellations below do the same.
            var options = GetPrintTemplateFromDocumentType(pos, DocumentType.BasicInvoice);
            var dataContext = dataFactory.CreateFor(salesOrder, options.PrintTemplate);
            return options.CreatePrintJob(dataContext, executor);
        }

        public PrintJob CreatePrintGiftJob(Pos pos, Invoice invoice)
        {
            var options = GetPrintTemplateFromDocumentType(pos, invoice.Type);

            // Gift prints are refused for Rdl templates with a localized DomainException; any
            // other template type builds gift data and prints one copy.
            if (options.PrintTemplate.Type == PrintTemplateType.Rdl)
            {
                throw new DomainException(Localize.Text(Common.Localization.Res.Msg.MSG_INVALID_CONFIGURATION_TO_PRINT_GIFT_TICKET));
            }

            var dataContext = dataFactory.CreateGiftFor(invoice, options.PrintTemplate);
            return options.CreatePrintJob(dataContext, executor, 1);
        }

        public PrintJob CreatePrintJob(Pos pos, Cancellation cancellation)
        {
            var options = GetPrintTemplateFromDocumentType(pos, DocumentType.BasicInvoice);
            var dataContext = dataFactory.CreateFor(cancellation, options.PrintTemplate);
            return options.CreatePrintJob(dataContext, executor);
        }

        public PrintJob CreatePrintJob(Pos pos, Invoice invoice, bool isPaymentChanged)
        {
            // Options follow invoice.Type, so a StandardRefund prints with the standard-invoice
            // options, and isPaymentChanged is passed through to the data factory.
            var options = GetPrintTemplateFromInvoice(pos, invoice);
            var dataContext = dataFactory.CreateFor(invoice, options.PrintTemplate, isPaymentChanged);
            return options.CreatePrintJob(dataContext, executor);
        }

        public PrintJob CreatePrintJob(Pos pos, DeliveryNote deliveryNote)
        {
            var options = GetPrintTemplateFromDocumentType(pos, DocumentType.DeliveryNote);
            var dataContext = dataFactory.CreateFor(deliveryNote, options.PrintTemplate);
            return options.CreatePrintJob(dataContext, executor);
        }

        private DocumentOptions GetPrintTemplateFromInvoice(Pos pos, Invoice invoice)
        {
            return GetPrintTemplateFromDocumentType(pos, invoice.Type);
        }

        /// <summary>
        /// Maps a document type to the POS options. Refunds share the options of their invoice kind
        /// (BasicRefund with BasicInvoice, StandardRefund with StandardInvoice), and any type not
        /// listed throws ArgumentOutOfRangeException.
        /// </summary>
        private DocumentOptions GetPrintTemplateFromDocumentType(Pos pos, DocumentType documentType)
        {
            switch (documentType)
            {
                case DocumentType.DeliveryNote: 
                    return pos.DeliveryNoteOptions;
                case DocumentType.StandardInvoice: 
                    return pos.StandardInvoiceOptions;
                case DocumentType.BasicInvoice: 
                case DocumentType.BasicRefund:
                    return pos.BasicInvoiceOptions;
                case DocumentType.StandardRefund:
                    return pos.StandardInvoiceOptions;
                default: 
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
