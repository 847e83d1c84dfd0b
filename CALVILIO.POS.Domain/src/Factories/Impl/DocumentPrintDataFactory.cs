/*
 * Turns a ticket, cancellation, sales order, delivery note or notes, invoice or gift receipt plus
 * a print template into print data objects for the printing layer. Each public method loads the
 * template-language print details for the document once and shares them with the major-group
 * summaries, the line-order delegate and the print data object. Training mode comes from the
 * document's serie, and QR data comes from the QR factory. Most document types yield one print
 * data object per entry returned by the card transaction factory. Line ordering and phone lookup
 * are handed over as delegates, so their repository calls happen only when the print data object
 * invokes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Common.Printing;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Domain.Factories.Impl
{
    public class DocumentPrintDataFactory : IDocumentPrintDataFactory
    {
        /// <summary>
        /// Only stores the collaborators and does no null checks, so a null dependency fails only
        /// when a method that uses it runs.
        /// </summary>
        public DocumentPrintDataFactory(IMajorGroupInTicketPrintDataFactory majorGroupFactory,
                                        ISerieRepository serieRepository,
                                        IPreparationOrderRepository preparationOrderRepository,
                                        ICustomerRepository customerRepository,
                                        ICardTransactionPrintDataFactory cardTransactionPrintFactory,
                                        ISaleFormatPrintDetailDAO printDetailDAO,
                                        ISalesOrderRepository salesOrderRepository,
                                        ITicketBAIPrintDataFactory ticketBAIPrintDataFactory,
                                        IQrPrintDataFactory qrPrintDataFactory,
                                        IVerifactuPrintDataFactory verifactuPrintDataFactory,
                                        ITicketRepository ticketRepository)
        {
            this.majorGroupFactory = majorGroupFactory;
            this.serieRepository = serieRepository;
            this.preparationOrderRepository = preparationOrderRepository;
            this.customerRepository = customerRepository;
            this.cardTransactionPrintFactory = cardTransactionPrintFactory;
            this.printDetailDAO = printDetailDAO;
            this.ticketBAIPrintDataFactory = ticketBAIPrintDataFactory;
			this.qrPrintDataFactory = qrPrintDataFactory;
			this.verifactuPrintDataFactory = verifactuPrintDataFactory;
			this.ticketRepository = ticketRepository;
            this.salesOrderRepository = salesOrderRepository;
		}

        /// <summary>
        /// Passed as a method group to every print data object. It reloads the customer by Id
        /// through the repository instead of reading the telephone from the BuyerCustomer itself.
        /// The Maybe chain falls back to an empty string when the buyer, the stored customer or the
        /// telephone yields no value.
        /// </summary>
        private string GetPhoneNumber(BuyerCustomer customer)
        {
            return customer.ToMaybe()
                .Convert(x => customerRepository.FindById(x.Id).ToMaybe())
                .Convert(x => x.Telephone.ToMaybe())
                .GetValueOr("");
        }

        /// <summary>
        /// Builds the sort key for ticket lines from the template's LinesOrder setting. Every
        /// lookup runs inside the returned lambda, so it repeats for each line each time the key is
        /// evaluated. Example with ByFamilyOrder: three lines whose sale format, size and color
        /// match details with FamilyInvoicePrintOrder 3, no detail, and 1 get the keys 3, 0 and 1.
        /// </summary>
        private Func<TicketLine, int> GetLineOrder(PrintTemplate template, IEnumerable<SaleFormatPrintDetail> printDetails)
        {
            switch (template.Parameters.LinesOrder)
            {
                case LinesOrderType.ByDefault:
                    return line => line.Id;
                case LinesOrderType.ByFamilyOrder:
                    return line => printDetails.GetById(
                        line.Product.SaleFormatId, 
                        line.Product.Size.Id, 
                        line.Product.Color.Id)
                        .Convert(x => x.FamilyInvoicePrintOrder)
                            .GetValueOr(0);
                // A missing preparation order falls back to PreparationOrder.Null, so the line
                // takes that object's Priority instead of failing.
                case LinesOrderType.ByPreparationOrder:
                    return line => preparationOrderRepository.FindById(line.PreparationOrder.Id)
                        .ToMaybe()
                        .GetValueOr(PreparationOrder.Null)
                        .Priority;
            }
            // Reached for any LinesOrder value without a case above, so a new enum member must get
            // a case here before templates can use it.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// The scan-and-pay QR is built only when showScanAndPayPrintData is true; otherwise
        /// QRPrintData.Null is passed. The standard-invoice QR and the global-id QR are always
        /// built.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateFor(Ticket ticket, PrintTemplate printTemplate, Boolean showTablePaymentReference = false, Boolean isPreInvoice = false, Boolean showScanAndPayPrintData = true)
        {
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            Check.Require(printTemplate != null, "La plantilla de impresión no puede ser nula");

            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, ticket);
            TemplateParameters @params = printTemplate.Parameters;
            var majorGroups = GetMajorGroupPrintData(ticket.Lines, @params, printDetails);
            var scanAndPayPrintData = showScanAndPayPrintData ? qrPrintDataFactory.CreateForScanAndPay(ticket, printTemplate) : QRPrintData.Null;
            var qrPrintData = qrPrintDataFactory.CreateForStandardInvoice(ticket, printTemplate);
            var qrDocumentGlobalIdData = qrPrintDataFactory.CreateForGlobalId(ticket.GlobalId);

            // A pre-invoice skips the card transaction factory and returns exactly one
            // TicketPrintData, with an empty string in the card transaction slot.
            if (isPreInvoice)
            {
                return new[] { new TicketPrintData(ticket, printTemplate, false, majorGroups,
                        GetLineOrder(printTemplate, printDetails),
                        GetPhoneNumber, printDetails,
                        scanAndPayPrintData, showTablePaymentReference, "", qrPrintData, qrDocumentGlobalIdData) };
            }

            // One TicketPrintData is built per card transaction entry, and all of them share the
            // same majorGroups and printDetails. If the factory returns nothing, the result is
            // empty. ToArray runs the projection once, here, instead of on every enumeration.
            return cardTransactionPrintFactory.CreateFor(ticket, printTemplate)
                .Select(cardTransactionData => new TicketPrintData(ticket, printTemplate, false, majorGroups,
                    GetLineOrder(printTemplate, printDetails),
                    GetPhoneNumber, printDetails,
                    scanAndPayPrintData, showTablePaymentReference, cardTransactionData, qrPrintData, qrDocumentGlobalIdData))
                .ToArray();
        }

        /// <summary>
        /// Written as an iterator, so the Check.Require guards, the print-detail query and the
        /// ticket load run only when the caller first enumerates the result, not at the call. The
        /// ticket is read only to get its GlobalId for the QR.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateFor(Documents.Cancellation cancellation, PrintTemplate printTemplate)
        {
            Check.Require(cancellation != null, "La cancelación no puede ser nula");
            Check.Require(printTemplate != null, "La plantilla de impresión no puede ser nula");

            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, cancellation);
            TemplateParameters @params = printTemplate.Parameters;
            var majorGroups = GetMajorGroupPrintData(cancellation.Item.Lines, @params, printDetails);
            var ticket = ticketRepository.GetForReadOnly(cancellation.Item.TicketId);

            var qrDocumentGlobalIdData = qrPrintDataFactory.CreateForGlobalId(ticket.GlobalId);

            yield return new CancellationPrintData(cancellation, printTemplate, majorGroups,
                GetLineOrder(printTemplate, printDetails),
                GetPhoneNumber, printDetails,
                qrDocumentGlobalIdData);
        }

        /// <summary>
        /// Lines and the QR global id come from the order's ticket. Training mode comes from the
        /// order's own serie, and one SalesOrderPrintData is built per card transaction entry.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateFor(SalesOrder salesOrder, PrintTemplate printTemplate)
        {
            Check.Require(salesOrder != null, "El pedido no puede ser nulo");
            Check.Require(printTemplate != null, "La plantilla de impresión no puede ser nula");

            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, salesOrder);
            TemplateParameters @params = printTemplate.Parameters;
            var majorGroups = GetMajorGroupPrintData(salesOrder.Ticket.Lines, @params, printDetails);

            var isForTraining = IsForTraining(salesOrder.SerialNumber.SerieName);
            var qrDocumentGlobalIdData = qrPrintDataFactory.CreateForGlobalId(salesOrder.Ticket.GlobalId);

            return cardTransactionPrintFactory.CreateFor(salesOrder, printTemplate)
                .Select(cardTransactionData => new SalesOrderPrintData(salesOrder, printTemplate, isForTraining, majorGroups,
                    GetLineOrder(printTemplate, printDetails),
                    GetPhoneNumber, printDetails,
                    cardTransactionData, qrDocumentGlobalIdData))
                .ToArray();
        }

        /// <summary>
        /// Delivery notes get no major-group summaries. The global-id QR uses the note's
        /// TicketGlobalId.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateFor(Documents.DeliveryNote note, PrintTemplate printTemplate)
        {
            Check.Require(note != null, "El albarán no puede ser nulo");
            Check.Require(printTemplate != null, "La plantilla de impresión no puede ser nula");

            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, note);

            var isForTraining = IsForTraining(note.SerialNumber.SerieName);
            var qrDocumentGlobalIdData = qrPrintDataFactory.CreateForGlobalId(note.TicketGlobalId);

            return cardTransactionPrintFactory.CreateFor(note, printTemplate)
                .Select(cardTransactionData =>
                    new DeliveryNotePrintData(note, printTemplate, isForTraining,
                        GetLineOrder(printTemplate, printDetails),
                        GetPhoneNumber, printDetails,
                        cardTransactionData, qrDocumentGlobalIdData))
                .ToArray();
        }

        /// <summary>
        /// Has no Check.Require guards, so an empty array fails in First(). Training mode is taken
        /// from the first note's serie only. The global-id QR is built only for a single note: for
        /// three notes it is QRPrintData.Null.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateFor(Documents.DeliveryNote[] notes, PrintTemplate printTemplate)
        {
            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, notes);
            bool isForTraining = IsForTraining(notes.First().SerialNumber.SerieName);
            var qrDocumentGlobalIdData = notes.Length == 1 ? 
                                        qrPrintDataFactory.CreateForGlobalId(notes[0].TicketGlobalId) : 
                                        QRPrintData.Null;

            return cardTransactionPrintFactory.CreateFor(notes, printTemplate)
                .Select(cardTransactionData => new DeliveryNotesPrintData(notes, printTemplate, isForTraining,
                    GetLineOrder(printTemplate, printDetails),
                    GetPhoneNumber, printDetails,
                    cardTransactionData, qrDocumentGlobalIdData))
                .ToArray();
        }

        /// <summary>
        /// Major groups are built from the lines of all invoice items together. The sales order is
        /// looked up only for single-ticket invoices, and isPaymentChanged and isForSample are
        /// passed through unchanged.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateFor(Documents.Invoice invoice, PrintTemplate printTemplate, bool isPaymentChanged, bool isForSample = false)
        {
            Check.Require(invoice != null, "La factura no puede ser nula");
            Check.Require(printTemplate != null, "La plantilla de impresión no puede ser nula");

            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, invoice);
            TemplateParameters @params = printTemplate.Parameters;
            var majorGroups = GetMajorGroupPrintData(invoice.GetItemsLines(), @params, printDetails);

            var isForTraining = IsForTraining(invoice.SerialNumber.SerieName);
            var ticketBAIData = ticketBAIPrintDataFactory.CreateFor(invoice, printTemplate);
            var verifactuData = verifactuPrintDataFactory.CreateFor(invoice, printTemplate);
            var salesOrder = GetSalesOrderFrom(invoice);
            var qrPrintData = qrPrintDataFactory.CreateForStandardInvoice(invoice, printTemplate);
            // The global-id QR is built only when the invoice has exactly one item; with two or
            // more items there is no single ticket to point to, so QRPrintData.Null is used.
            var qrDocumentGlobalIdData = invoice.Items.Count() == 1 ?
                                            qrPrintDataFactory.CreateForGlobalId(invoice.Items.First().TicketGlobalId)
                                        :
                                            QRPrintData.Null;

            return cardTransactionPrintFactory.CreateFor(invoice, printTemplate)
                .Select(cardTransactionData =>
                    new InvoicePrintData(invoice, printTemplate, isForTraining, majorGroups,
                        isPaymentChanged,
                        GetLineOrder(printTemplate, printDetails),
                        GetPhoneNumber, cardTransactionData, ticketBAIData, printDetails, salesOrder, qrPrintData, verifactuData, qrDocumentGlobalIdData, isForSample))
                .ToArray();
        }

        /// <summary>
        /// An iterator like the cancellation overload, so the guards and lookups are deferred until
        /// enumeration. linesToInclude is passed through without filtering or checks, and no major
        /// groups are built.
        /// </summary>
        public IEnumerable<DocumentPrintData> CreateGiftFor(Documents.Invoice invoice, PrintTemplate printTemplate, TicketLine[] linesToInclude)
        {
            Check.Require(invoice != null, "La factura no puede ser nula");
            Check.Require(printTemplate != null, "La plantilla de impresión no puede ser nula");
            bool isForTraining = IsForTraining(invoice.SerialNumber.SerieName);
            var printDetails = printDetailDAO.GetBy(printTemplate.LanguageCode, invoice);

            var qrDocumentGlobalIdData = invoice.Items.Count() == 1 ?
                                            qrPrintDataFactory.CreateForGlobalId(invoice.Items.First().TicketGlobalId)
                                            :
                                            QRPrintData.Null;

            yield return new GiftPrintData(invoice, linesToInclude, printTemplate, isForTraining,
                                            GetLineOrder(printTemplate, printDetails),
                                            GetPhoneNumber, printDetails, qrDocumentGlobalIdData);
        }        

        /// <summary>
        /// Returns an empty Maybe unless the invoice holds a single ticket. In that case the first
        /// item's TicketId is the key for the sales-order lookup.
        /// </summary>
        private Maybe<SalesOrder> GetSalesOrderFrom(Documents.Invoice incvoice)
        {
            if (incvoice.ContentType != InvoiceContentType.SingleTicket)
                return Maybe<SalesOrder>.Empty;
            return salesOrderRepository.GetByTicketId(incvoice.Items.First().TicketId);
        }

        /// <summary>
        /// When the template hides major groups, returns an empty array without calling the
        /// factory, so the print data never receives null here.
        /// </summary>
        private MajorGroupInTicketPrintData[] GetMajorGroupPrintData(IEnumerable<TicketLine> lines, TemplateParameters @params, IEnumerable<SaleFormatPrintDetail> printDetails)
        {
            if (!@params.ShowMajorGroups)
                return new MajorGroupInTicketPrintData[0];

            return majorGroupFactory.CreateFor(lines, printDetails).ToArray();
        }

        /// <summary>
        /// A serie name the repository cannot find counts as not training.
        /// </summary>
        private Boolean IsForTraining(String serieName)
        {
            return serieRepository.FindByName(serieName).ToMaybe()
                                  .Convert(x => x.IsForTraining)
                                  .GetValueOr(false);
        }

        /// <summary>
        /// Set once in the constructor and never reassigned, so the factory keeps no state between
        /// calls.
        /// </summary>
        private readonly IMajorGroupInTicketPrintDataFactory majorGroupFactory;
        private readonly ISerieRepository serieRepository;
        private readonly IPreparationOrderRepository preparationOrderRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly ICardTransactionPrintDataFactory cardTransactionPrintFactory;
        private readonly ISaleFormatPrintDetailDAO printDetailDAO;
        private readonly ITicketBAIPrintDataFactory ticketBAIPrintDataFactory;
        private readonly IVerifactuPrintDataFactory verifactuPrintDataFactory;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IQrPrintDataFactory qrPrintDataFactory;
        private readonly ITicketRepository ticketRepository;
    }
}
