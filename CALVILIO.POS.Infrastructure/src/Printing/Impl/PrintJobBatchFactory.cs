/*
 * Builds PrintJobBatch objects for invoices, delivery notes, sales orders, tickets, cancellations
 * and gift tickets. Each method gets print data from the IDocumentPrintDataFactory and, where
 * supported, swaps in replacement content. It then turns every data item into a job that shares
 * the injected executor. Overloads given a printer name and template make batches with one copy.
 * Overloads given a PosBase resolve DocumentOptions and use that copy count; a sale center's
 * printer-type mapping overrides the requested type when the center is found. Ticket printing
 * reads the table payment setting from the server settings on every call.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class PrintJobBatchFactory : IPrintJobBatchFactory
    {
        /// <summary>
        /// Handed to every print job this factory creates.
        /// </summary>
        private readonly ITicketPrintJobExecutor executor;
        private readonly ISaleCenterRepository repository;
        private readonly IDocumentPrintDataFactory dataFactory;
        /// <summary>
        /// Loaded on each ticket print rather than held here, so every print sees the current
        /// stored value.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public PrintJobBatchFactory(ISaleCenterRepository repository, IDocumentPrintDataFactory dataFactory,
            ITicketPrintJobExecutor executor,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.repository = repository;
            this.executor = executor;
            this.settingsStore = settingsStore;
            this.dataFactory = dataFactory;
        }

        /// <summary>
        /// Justificante
        /// </summary>
        public PrintJobBatch Create(string printerName, PrintTemplate template, Invoice invoice, string contentReplacement = null)
        {
            // printerName is not checked; it is passed through to CreatePrintJob as given.
            Check.Require(template != null, "template != null");
            Check.Require(invoice != null, "invoice != null");

            // Both flags are false here. The PosBase invoice overload instead forwards
            // isPaymentChanged as the first flag.
            var dataList = dataFactory.CreateFor(invoice, template, false, false).ToList();

            // A null or empty replacement leaves the data untouched. Otherwise it is applied to
            // every item before any job is built.
            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            // One job per data item on the named printer, with a batch copy count of 1.
            return new PrintJobBatch(dataList
                .Select(d => template.CreatePrintJob(printerName, d, 1, executor))
                .ToArray(), 1);
        }

        /// <summary>
        /// Albaran
        /// </summary>
        public PrintJobBatch Create(string printerName, PrintTemplate template, DeliveryNote[] notes, string contentReplacement = null)
        {
            Check.Require(template != null, "template != null");
            // A null array makes Any() throw ArgumentNullException before the check runs. An empty
            // array fails the check.
            Check.Require(notes.Any(), "notes != null");

            // All notes go to the data factory in one call.
            var dataList = dataFactory.CreateFor(notes, template).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                .Select(d => template.CreatePrintJob(printerName, d, 1, executor))
                .ToArray(), 1);
        }

        public PrintJobBatch Create(string printerName, PrintTemplate template, SalesOrder salesOrder, string contentReplacement = null)
        {
            Check.Require(template != null, "template != null");
            Check.Require(salesOrder != null, "salesOrder != null");

            var dataList = dataFactory.CreateFor(salesOrder, template).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                .Select(d => template.CreatePrintJob(printerName, d, 1, executor))
                .ToArray(), 1);
        }

        public PrintJobBatch Create(string printerName, PrintTemplate template, DeliveryNote note, string contentReplacement = null)
        {
            Check.Require(template != null, "template != null");
            Check.Require(note != null, "note != null");

            var dataList = dataFactory.CreateFor(note, template).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                .Select(d => template.CreatePrintJob(printerName, d, 1, executor))
                .ToArray(), 1);

        }

        /// <summary>
        /// Same shape as the other explicit-template overloads, but the scan-and-pay argument is
        /// always true here.
        /// </summary>
        public PrintJobBatch Create(string printerName, PrintTemplate template, Ticket ticket, bool isPreInvoice = false, string contentReplacement = null)
        {
            Check.Require(template != null, "template != null");
            Check.Require(ticket != null, "ticket != null");

            // The stored table payment flag is forwarded to the data factory together with
            // isPreInvoice.
            var enableTablePaymentModule = settingsStore.Load().EnableTablePaymentModule;

            var dataList = dataFactory.CreateFor(ticket, template, enableTablePaymentModule, isPreInvoice, true).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                .Select(d => template.CreatePrintJob(printerName, d, 1, executor))
                .ToArray(), 1);

        }

        public PrintJobBatch Create(PosBase pos, Ticket ticket, bool isPreInvoice = false, bool showScanAndPayPrintData = true)
        {
            // Closed tickets are refused. A null ticket throws NullReferenceException here before
            // the check can report.
            Check.Require(!ticket.IsFrozen, "No se puede imprimir un ticket que ya está cerrado. Debería imprimirse la factura o albarán asociado");

            // Uses the Ticket printer type for the sale center of the ticket's location.
            var options = GetPrintOptionsFromSaleCenter(pos, ticket.Location.SaleCenterId, DocumentPrinterType.Ticket);

            var enableTablePaymentModule =
                settingsStore.Load().EnableTablePaymentModule;

            // Copies come from the resolved options, not from the template.
            return new PrintJobBatch(
                dataFactory.CreateFor(ticket, options.PrintTemplate, enableTablePaymentModule, isPreInvoice, showScanAndPayPrintData)
                    .Select(d => options.CreatePrintJob(d, executor))
                    .ToArray(),
                options.NumberOfCopies);
        }

        public PrintJobBatch Create(PosBase pos, Cancellation cancellation)
        {
            // Cancellations also use the Ticket printer type, resolved through the cancelled
            // item's location.
            var options = GetPrintOptionsFromSaleCenter(pos, cancellation.Item.Location.SaleCenterId, DocumentPrinterType.Ticket);

            // Passes 1 as an extra argument to CreatePrintJob, as the gift overload does; the
            // other PosBase overloads leave it out.
            return new PrintJobBatch(
                dataFactory.CreateFor(cancellation, options.PrintTemplate)
                    .Select(d => options.CreatePrintJob(d, executor, 1))
                    .ToArray(),
                options.NumberOfCopies);
        }

        public PrintJobBatch Create(PosBase pos, SalesOrder salesOrder, string contentReplacement = null)
        {
            // Sales orders resolve options through the DeliveryNote printer type.
            var options = GetPrintOptionsFromSaleCenter(pos, salesOrder.Location.SaleCenterId, DocumentPrinterType.DeliveryNote);

            var dataList = dataFactory.CreateFor(salesOrder, options.PrintTemplate).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                   .Select(d => options.CreatePrintJob(d, executor))
                   .ToArray(),
                   options.NumberOfCopies);
        }

        public PrintJobBatch Create(PosBase pos, Invoice invoice, bool isPaymentChanged, string contentReplacement = null)
        {
            // Options depend on the invoice type and on whether the invoice covers a single
            // ticket.
            var options = GetPrintTemplateFromInvoice(pos, invoice);

            var dataList = dataFactory.CreateFor(invoice, options.PrintTemplate, isPaymentChanged, false).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                .Select(d => options.CreatePrintJob(d, executor))
                .ToArray(),
                options.NumberOfCopies);
        }

        public PrintJobBatch CreateForGift(PosBase pos, Invoice invoice, TicketLine[] linesToInclude)
        {
            var options = GetPrintTemplateFromInvoice(pos, invoice);

            // A simplified-bill template cannot print gift tickets, so it throws a PrintException
            // with a localized message.
            if (options.PrintTemplate.Type == PrintTemplateType.BillSimplified)
            {
                throw new PrintException(Localize.Text(Res.Msg.MSG_INVALID_CONFIGURATION_TO_PRINT_GIFT_TICKET));
            }

            return new PrintJobBatch(
                dataFactory.CreateGiftFor(invoice, options.PrintTemplate, linesToInclude)
                    .Select(d => options.CreatePrintJob(d, executor, 1))
                    .ToArray(),
                options.NumberOfCopies);

        }

        /// <summary>
        /// For delivery notes
        /// </summary>
        public PrintJobBatch Create(PosBase pos, DeliveryNote deliveryNote, string contentReplacement = null)
        {
            // The sale center comes from the note's ticket, not from a location as in the ticket
            // and sales order overloads.
            var options = GetPrintOptionsFromSaleCenter(pos, deliveryNote.Ticket.SaleCenterId, DocumentPrinterType.DeliveryNote);

            var dataList = dataFactory.CreateFor(deliveryNote, options.PrintTemplate).ToList();

            if (!string.IsNullOrEmpty(contentReplacement))
            {
                dataList.ForEach(document => document.ReplaceContent(contentReplacement));
            }

            return new PrintJobBatch(dataList
                       .Select(d => options.CreatePrintJob(d, executor))
                       .ToArray(),
                options.NumberOfCopies);
        }

        private DocumentOptions GetPrintTemplateFromInvoice(PosBase pos, Invoice invoice)
        {
            // Basic invoice types map to BasicInvoice; all other types map to StandardInvoice.
            var printerType = invoice.Type.IsBasic() ? DocumentPrinterType.BasicInvoice : DocumentPrinterType.StandardInvoice;

            if (invoice.ContentType == InvoiceContentType.SingleTicket)
            {
                // Single() throws InvalidOperationException unless Items holds exactly one entry.
                return GetPrintOptionsFromSaleCenter(pos, invoice.Items.Single().SaleCenterId, printerType);
            }

            // Invoices spanning several tickets skip the sale center lookup and use the POS
            // options directly.
            return pos.GetDocumentOptionsFor(printerType);
        }

        /// <summary>
        /// Para utilizar sales center como prioridad sobre options (como para albaranes y tickets por ahora).
        /// </summary>
        /// <param name="pos">Nunca debe ser null</param>
        /// <param name="printerType">El tipo de impresora a buscar</param>
        private DocumentOptions GetPrintOptionsFromSaleCenter(PosBase pos, int saleCenterId, DocumentPrinterType printerType)
        {
            // If the repository finds no sale center, the requested type is kept. Otherwise the
            // sale center maps it, which may give a different printer type.
            var type = repository.FindById(saleCenterId)
                .ToMaybe()
                .Convert(s => s.GetPrinterTypeFor(printerType))
                .GetValueOr(printerType);

            return pos.GetDocumentOptionsFor(type);
        }
    }
}
