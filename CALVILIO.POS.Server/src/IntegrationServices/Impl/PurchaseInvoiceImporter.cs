/*
 * Imports supplier purchase invoices into the current persistence session, one model at a time. An
 * imported invoice replaces any stored invoice with the same serie and number. For each item,
 * SaveItem runs its checks, deletes any invoice it replaces, and saves the invoice's incoming
 * delivery notes. It then resolves payment methods, builds, adds and optionally accounts the
 * invoice, and flushes. Once every item is saved, AfterSaveItems raises the last number of each
 * invoice serie and each delivery-note serie to the highest imported number. SortExpression hands
 * the base importer the invoice date as the sort key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// TDocument is only passed on to the base importer and to the reader and validator types; this
    /// class never reads it itself.
    /// </summary>
    public class PurchaseInvoiceImporter<TDocument> : DocumentImporter<TDocument, PurchaseInvoiceModel>
    {
        protected override string ElementName
        {
            get { return ("PurchaseInvoices"); }
        }

        /// <summary>
        /// Holds no state of its own: every dependency goes unchanged to the base importer, whose
        /// fields (such as purchaseInvoiceService and logger) the methods below use.
        /// </summary>
        public PurchaseInvoiceImporter(log4net.ILog logger,
            IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, 
            ICustomerRepository customerRepository, ITicketFactory ticketFactory, 
            ISaleFormatRepository saleFormatRepository, IWarehouseRepository warehouseRepository,
            IObjectPersister<ServerSettings> settingsStore, IDiscardTicketNotifications discardedTickets,
            ILotRepository lotRepository, IProductRepository productRepository,
            ISalesOrderService salesOrderService, IMapper<Address, AddressDTO> addressMapper,
            IMessageFactory messageFactory, ICreateDocumentParamsFactory paramsFactory,
            IInvoiceService invoiceService, IDeliveryNoteService deliveryNoteService,
            IPurchaseOrderService purchaseOrderService, IIncomingDeliveryNoteService incomingDeliveryNoteService,
            IPurchaseInvoiceService purchaseInvoiceService, ICountryNameConverter countryNameConverter,
            ISupplierRepository supplierRepository)
            : base(logger, validator, reader, customerRepository, ticketFactory, saleFormatRepository, warehouseRepository, settingsStore,
                discardedTickets, lotRepository, productRepository, salesOrderService, addressMapper, messageFactory, paramsFactory, invoiceService, deliveryNoteService,
                purchaseOrderService, incomingDeliveryNoteService, purchaseInvoiceService, countryNameConverter, supplierRepository)
        {
        }

        protected override void SaveItem(PurchaseInvoiceModel model, GlobalData global)
        {
            logger.DebugFormat("Importando factura de proveedor {0}/{1}", model.Serie, model.Number);

            // All three checks run before anything is deleted, so a failing check leaves an
            // already stored invoice with this serial number untouched.
            AssertStockModuleIsEnabled();
            AssertSerieExists(model.Serie, global, DocumentType.PurchaseInvoice.AsArray());
            AssertSuppliersAreEqual(model);

            // Re-importing replaces the invoice: the old one is deleted and flushed first, so the
            // new invoice can take the same serie and number.
            PurchaseInvoice existingInvoice = GetExistingPurchaseInvoice(model.Serie, model.Number);
            if (existingInvoice != null)
                DeletePurchaseInvoice(existingInvoice); // Borramos la factura original

            // Delivery notes are saved before the invoice is built, because CreatePurchaseInvoice
            // attaches these saved notes to it.
            IncomingDeliveryNote[] notes = SaveIncomingDeliveryNotes(model, global);
            // Each payment's MethodId is resolved against the global data; the localized message
            // handed to GetPaymentMethod names the method id and the invoice's serie and number.
            PurchaseInvoicePayment[] payments = model.Payments.Select(p =>
                {
                    PaymentMethod method = GetPaymentMethod(p.MethodId, global,
                                                            Localize.Text(Msg.MSG_PURCHASE_INVOICE_WITH_INVALID_PAYMENT_METHOD,
                                                                          p.MethodId, model.Serie, model.Number));
                    return new PurchaseInvoicePayment(p.Date, method, p.Amount);
                }).ToArray();

            SavePurchaseInvoice(model, notes, payments, global);
            FlushAndEvictAllDocuments();
        }

        /// <summary>
        /// For every serie, LastNumber only ever rises. With a stored 40 and imported numbers 12,
        /// 37 and 45 it becomes 45; with only 12 imported it stays 40. Single throws if a serie
        /// name is missing from global.Series or appears there twice. Each serie is saved and
        /// flushed on its own, and the result is always Valid.
        /// </summary>
        protected override ImportResult AfterSaveItems(IEnumerable<PurchaseInvoiceModel> items, GlobalData global)
        {
            items.GroupBy(x => x.Serie).Each(group =>
                {
                    Serie serie = global.Series.Single(x => x.Name == group.Key);
                    int lastNumber = group.Max(i => i.Number);
                    serie.LastNumber = lastNumber > serie.LastNumber ? lastNumber : serie.LastNumber;

                    UnitOfWork.CurrentSession.SaveOrUpdate(serie);
                    UnitOfWork.CurrentSession.Flush();
                });

            //serie albarán de entrada
            items.SelectMany(x => x.IncomingDeliveryNotes).GroupBy(x => x.Serie).Each(group =>
                {
                    // Delivery-note series are looked up the same way, so a note whose serie is
                    // missing from global.Series makes this lookup throw.
                    Serie serie = global.Series.Single(x => x.Name == group.Key);
                    int lastNumber = group.Max(i => i.Number);
                    serie.LastNumber = lastNumber > serie.LastNumber ? lastNumber : serie.LastNumber;

                    UnitOfWork.CurrentSession.SaveOrUpdate(serie);
                    UnitOfWork.CurrentSession.Flush();
                });
            return ImportResult.Valid();
        }

        /// <summary>
        /// Compares supplier ids only. An invoice with no delivery notes always passes.
        /// </summary>
        private void AssertSuppliersAreEqual(PurchaseInvoiceModel model)
        {
            if (model.IncomingDeliveryNotes.Any(x => x.Supplier.Id != model.Supplier.Id))
                throw new ArgumentException(Localize.Text(Msg.MSG_PURCHASE_INVOICE_DELIVERY_NOTES_HAS_DIFFERENT_SUPPLIER_INFO,
                                                          model.Serie, model.Number));
        }

        /// <summary>
        /// Notes are saved in model order before the fiscal-info check runs. With no notes, the
        /// check is skipped and an empty array is returned.
        /// </summary>
        private IncomingDeliveryNote[] SaveIncomingDeliveryNotes(PurchaseInvoiceModel model, GlobalData global)
        {
            IncomingDeliveryNote[] notes = model.IncomingDeliveryNotes.Select(x => SaveIncomingDeliveryNote(x, global)).ToArray();

            if (notes.Any() && !PurchaseInvoice.AllWarehousesHasSameFiscalInfo(notes))
                throw new ArgumentException(Localize.Text(Msg.MSG_PURCHASE_INVOICE_DELIVERY_NOTES_HAS_DIFFERENT_FISCAL_INFO,
                                                          model.Serie, model.Number));

            return notes;
        }

        protected override string FormatErrorMessage(PurchaseInvoiceModel item)
        {
            return Localize.Text(Msg.MSG_ERROR_WHILE_IMPORTING_PURCHASE_INVOICE, item.Serie, item.Number);
        }

        /// <summary>
        /// Dates are the key the base importer gets, so with ordering by it, older invoices come
        /// before newer ones.
        /// </summary>
        protected override Func<PurchaseInvoiceModel, object> SortExpression
        {
            get { return x => x.Date; }
        }

        /// <summary>
        /// The sender is built with no POS and the first user whose profile is admin, or null if
        /// there is none. The invoice must be added before it is accounted, and the final flush
        /// writes both steps.
        /// </summary>
        private void SavePurchaseInvoice(PurchaseInvoiceModel model, IncomingDeliveryNote[] notes, PurchaseInvoicePayment[] payments, GlobalData global)
        {
            PurchaseInvoice invoice = CreatePurchaseInvoice(model, notes, payments, global);
            purchaseInvoiceService.Add(GetSender(Maybe<PosBase>.Empty, global.Users.FirstOrDefault(x => x.Profile.IsAdmin)), invoice);

            AccountInvoiceIfNeeded(model, invoice);
            UnitOfWork.CurrentSession.Flush();
        }

        private PurchaseInvoice CreatePurchaseInvoice(PurchaseInvoiceModel item,
            IncomingDeliveryNote[] notes, PurchaseInvoicePayment[] payments, GlobalData global)
        {
            // A supplier document number that is missing, or present without a value, is stored as
            // an empty string.
            string supplierDocument = item.SupplierDocumentNumber.IsPresent && item.SupplierDocumentNumber.HasValue 
                                        ? item.SupplierDocumentNumber.Value 
                                        : "";
            PurchaseInvoice invoice = new PurchaseInvoice(new SerialNumber(item.Serie, item.Number), item.Date, supplierDocument);

            // A reception date earlier than the invoice date is rejected. With an invoice dated
            // the 10th, a reception date of the 9th throws, while the 10th itself is accepted.
            item.ReceptionDate.IfPresent(receptionDate =>
                {
                    if(receptionDate < invoice.Date)
                        throw new ArgumentException(Localize.Text(Msg.MSG_PURCHASE_INVOICE_WITH_INVALID_RECEPTION_DATE, item.Serie, item.Number));

                    invoice.ReceptionDate = receptionDate;
                });

            // Notes are attached only when there are some, so an invoice without delivery notes
            // never calls SetDeliveryNotes.
            if (notes.Any())
                invoice.SetDeliveryNotes(notes);

            // The surcharge setting is read from the invoice's supplier, which is the null supplier
            // (no surcharge) when there are no delivery notes.
            item.Totals.IfPresent(totals => invoice.SetTaxAdjustment(GetDeltas(invoice.SerialNumber, invoice.Amount, totals, invoice.Supplier.ApplySurcharge, global)));
            
            // As with notes, SetPayments is called only for a non-empty list.
            if (payments.Any())
                invoice.SetPayments(payments);

            // The invoice is processed only when the element is present and carries a date; a
            // present but empty value leaves it unprocessed.
            if (item.ProcessedDate.IsPresent && item.ProcessedDate.HasValue)
            {
                invoice.Process(item.ProcessedDate.Value);
            }

            return invoice;
        }

        /// <summary>
        /// An invoice marked as accounted must already be fully paid by the payments set on it.
        /// Otherwise the import of this item throws, after the invoice has been added to the
        /// service.
        /// </summary>
        private void AccountInvoiceIfNeeded(PurchaseInvoiceModel model, PurchaseInvoice invoice)
        {
            if (model.Accounted && !invoice.IsPaid)
                throw new ArgumentException(Localize.Text(Msg.MSG_PURCHASE_INVOICE_CANNOT_BE_ACCOUNTED_IF_NOT_TOTALLY_PAID, model.Serie,
                                                          model.Number));

            if (model.Accounted)
                invoice.Account();
        }

        /// <summary>
        /// DistinctRootEntity collapses the repeated root rows a joined query can return.
        /// SingleOrDefault then yields null when nothing matches and throws if two distinct
        /// invoices share the serial number.
        /// </summary>
        private PurchaseInvoice GetExistingPurchaseInvoice(string serie, int number)
        {
            return UnitOfWork.CurrentSession.QueryOver<PurchaseInvoice>()
                .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
                .TransformUsing(global::NHibernate.Transform.Transformers.DistinctRootEntity)
                .List().SingleOrDefault();
        }

        /// <summary>
        /// The domain Deleted() call comes before the session delete. The immediate flush puts the
        /// delete in the database before the replacement invoice is inserted.
        /// </summary>
        private void DeletePurchaseInvoice(PurchaseInvoice invoice)
        {
            invoice.Deleted();
            UnitOfWork.CurrentSession.Delete(invoice);
            UnitOfWork.CurrentSession.Flush();
        }
    }
}
