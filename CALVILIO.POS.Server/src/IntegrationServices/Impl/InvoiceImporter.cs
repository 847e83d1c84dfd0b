/*
 * Imports invoices and refunds from integration models and raises the stored last number of each
 * serie they use. SaveItem handles one model. It looks up the model's serie, builds invoice or
 * refund parameters from the model's point of sale, user, payments and related invoice, and then
 * takes one of two paths. A lone ticket is saved as a ticket or as a sales order, and several
 * delivery-note items are saved as delivery notes; each path then calls invoiceService. Once every
 * item is saved, AfterSaveItems moves serie counters forward. All steps share the current
 * NHibernate session and the lookups held in GlobalData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using log4net;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Server.Handlers.Sales.Tickets;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.ApplicationCore.Services;
using NHibernate.Criterion;
using static CALVILIO.Stack.Persistence.UnitOfWork;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Server.IntegrationServices.Impl {
	/// <summary>
	/// Typed importer over InvoiceModel that keeps no state of its own; it builds everything from
	/// the model and the base importer's helpers and repositories.
	/// </summary>
	public class InvoiceImporter<TDocument>: DocumentImporter<TDocument, InvoiceModel> {

		/// <summary>
		/// Passes every dependency to the base importer unchanged.
		/// </summary>
		public InvoiceImporter(ILog logger,
				IDocumentValidator<TDocument> validator,
				IModelReader<TDocument> reader,
				ICustomerRepository customerRepository,
				ITicketFactory ticketFactory,
				ISaleFormatRepository saleFormatRepository,
				IWarehouseRepository warehouseRepository,
				IObjectPersister<ServerSettings> settingsStore,
				IDiscardTicketNotifications discardedTickets,
				ILotRepository lotRepository,
				IProductRepository productRepository,
				ISalesOrderService salesOrderService,
				IMapper<Common.Restaurant.Address, AddressDTO> addressMapper,
				IMessageFactory messageFactory, 
				ICreateDocumentParamsFactory paramsFactory,
				IInvoiceService invoiceService,
				IDeliveryNoteService deliveryNoteService,
				IPurchaseOrderService purchaseOrderService,
				IIncomingDeliveryNoteService incomingDeliveryNoteService,
				IPurchaseInvoiceService purchaseInvoiceService,
				ICountryNameConverter countryNameConverter,
				ISupplierRepository supplierRepository)
			: base(logger, validator, reader, customerRepository, ticketFactory, saleFormatRepository, 
				warehouseRepository, settingsStore, discardedTickets, lotRepository, productRepository, salesOrderService,
				addressMapper, messageFactory, paramsFactory,
				invoiceService, deliveryNoteService, purchaseOrderService, incomingDeliveryNoteService, purchaseInvoiceService,
				countryNameConverter, supplierRepository)
		{
		}

        protected override string ElementName => "Invoices";

        /// <summary>
        /// Saves one model. The serie's document type chooses between refund and invoice, and the
        /// session is flushed and cleared of documents after either branch.
        /// </summary>
        protected override void SaveItem(InvoiceModel model, GlobalData global)
        {
            // Single throws when no serie, or more than one, has the model's serie name.
            var serie = global.Series.Single(x => x.Name == model.Serie);
            if (serie.DocumentType.IsRefund())
            {
                // Fails early with a localized message naming both invoices, rather than letting
                // the refund go on without a related invoice id.
                if (model.RelatedInvoice.IsPresent)
                    EnsureExistsRelatedInvoice(model, model.RelatedInvoice.Value);
                // Refund creation always returns an invoice, so processing runs on it directly.
                ProcessInvoiceIfNeeded(CreateRefund(serie, model, global), model);
            }
            else
            {
                // Invoice creation can yield an empty Maybe on the sales-order path, and Apply
                // then skips processing.
                CreateInvoice(serie, model, global).Apply(invoice => ProcessInvoiceIfNeeded(invoice, model));
            }

            FlushAndEvictAllDocuments();
        }

        /// <summary>
        /// Resolves point of sale, user and payments, each lookup carrying its own localized error,
        /// and builds refund parameters. Unlike CreateInvoice it sets no buyer customer. The refund
        /// is then created from a single ticket or from delivery notes.
        /// </summary>
        private Invoice CreateRefund(Serie serie, InvoiceModel model, GlobalData global)
        {
            var pos = GetPos(model.Pos.Id, global, Localize.Text(Res.Msg.MSG_INVOICE_WITH_INVALID_POS, model.Pos.Id, model.Serie, model.Number));
            var user = GetUser(model.User.Id, global, Localize.Text(Res.Msg.MSG_INVOICE_WITH_INVALID_USER, model.User.Id, model.Serie, model.Number));
            var payments = GetPayments(model, global);

            // GetInvoice returns null when no invoice matches, so an unknown related invoice
            // leaves this null as well.
            var relatedInvoice = model.RelatedInvoice.IsPresent
                ? GetInvoice(model.RelatedInvoice.Value.Serie, model.RelatedInvoice.Value.Number)
                : null;

            var @params = paramsFactory.RefundParamsFromIntegrationServices(new InvoiceParamsFromIntegrationServicesDTO
            {
                DocumentType = serie.DocumentType,
                BusinessDay = model.BusinessDay,
                CreationDate = model.Date,
                Payments = payments,
                RelatedInvoiceId = relatedInvoice.ToMaybe().Convert(x => (int?)x.Id).GetValueOr(null),
                SerialNumber = new SerialNumberDTO { Number = model.Number, SerieName = model.Serie },
                ShouldPrint = ShouldPrint(model.AutoPrint)
            }, pos.Id, user.Id);

            return IsSingleTicket(model)
                ? CreateRefundFromTicket(model, global, @params)
                : CreateRefundFromNotes(model, global, @params);
        }

        /// <summary>
        /// Mirrors CreateRefund and also attaches the buyer customer. It returns Maybe because a
        /// ticket tied to a sales order yields an invoice only when the order is saved.
        /// </summary>
        private Maybe<Invoice> CreateInvoice(Serie serie, InvoiceModel model, GlobalData global)
        {
            var pos = GetPos(model.Pos.Id, global, Localize.Text(Res.Msg.MSG_INVOICE_WITH_INVALID_POS, model.Pos.Id, model.Serie, model.Number));
            var user = GetUser(model.User.Id, global, Localize.Text(Res.Msg.MSG_INVOICE_WITH_INVALID_USER, model.User.Id, model.Serie, model.Number));
            var payments = GetPayments(model, global);

            var relatedInvoice = model.RelatedInvoice.IsPresent
                ? GetInvoice(model.RelatedInvoice.Value.Serie, model.RelatedInvoice.Value.Number)
                : null;

            var @params = paramsFactory.InvoiceParamsFromIntegrationServices(new InvoiceParamsFromIntegrationServicesDTO
            {
                DocumentType = serie.DocumentType,
                BusinessDay = model.BusinessDay,
                CreationDate = model.Date,
                Payments = payments,
                RelatedInvoiceId = relatedInvoice.ToMaybe().Convert(x => (int?)x.Id).GetValueOr(null),
                SerialNumber = new SerialNumberDTO { Number = model.Number, SerieName = model.Serie },
                ShouldPrint = ShouldPrint(model.AutoPrint),
                Customer = GetBuyerCustomer(model.Customer, $"{model.Serie}-{model.Number}")
            }, pos.Id, user.Id);

            return IsSingleTicket(model)
                ? CreateInvoiceFromTicket(model, global, @params)
                : CreateInvoiceFromNotes(model, global, @params);
        }

        /// <summary>
        /// Returns null when the model has no customer. Otherwise the stored customer must exist
        /// and not be deleted, and the country code must be valid. Fiscal data and address come
        /// from the model, the business name from the stored customer, and the discount rate is
        /// always 0.
        /// </summary>
        private BuyerCustomerDTO GetBuyerCustomer(XOptional<CustomerInDocumentModel> model, string documentReference)
        {
            if (!model.IsPresent)
                return null;

            var errorMessage = Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_CUSTOMER, documentReference);
            var customer = customerRepository.FindById(model.Value.Id);
            if (customer is null || customer.DeletionDate.HasValue)
                throw new ArgumentException(errorMessage);

            // A model code "es" becomes "ES"; when the model has no code, the stored customer's
            // code is used as it is, without upper-casing.
            var countryCode = model.Value.CountryCode.IsPresent ? model.Value.CountryCode.Value.ToUpper() : customer.CountryCode;
            if (!countryNameConverter.IsValidCode(countryCode))
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_CUSTOMER_COUNTRY_CODE, countryCode, documentReference));

            return new BuyerCustomerDTO
            {
                Id = model.Value.Id,
                Cif = model.Value.Cif,
                FiscalName = model.Value.FiscalName,
                ApplySurcharge = model.Value.ApplySurcharge,
                Address = new AddressDTO
                {
                    Street = model.Value.Street,
                    City = model.Value.City,
                    Region = model.Value.Region,
                    ZipCode = model.Value.ZipCode
                },
                BusinessName = customer.BusinessName,
                DiscountRate = 0,
                CountryCode = countryCode
            };
        }

        /// <summary>
        /// True only for Always or OnlyIfNew; an absent setting or any other value means no
        /// printing.
        /// </summary>
        private static bool ShouldPrint(XOptional<DocumentModelAutoPrint> autoPrint)
        {
            return autoPrint.IsPresent && (autoPrint.Value == DocumentModelAutoPrint.Always || autoPrint.Value == DocumentModelAutoPrint.OnlyIfNew);
        }

        /// <summary>
        /// Marks the invoice processed only when the processed date is both present in the model
        /// and non-null.
        /// </summary>
        private void ProcessInvoiceIfNeeded(Invoice invoice, InvoiceModel item)
        {
            if (item.ProcessedDate.IsPresent && item.ProcessedDate.HasValue)
            {
                invoice.Process(item.ProcessedDate.Value);
            }
        }

        /// <summary>
        /// Runs the required-customer check over the tickets and payment amounts and throws its
        /// error message when the check fails. The customer comes from the first ticket only, so at
        /// least one ticket is needed, and an empty Maybe is passed when that ticket has no
        /// customer.
        /// </summary>
        private void AssertRequiredCustomerIsValid(Ticket[] tickets, CollectAmount[] amounts)
        {
            var ticketCustomer = tickets[0].Customer
                .ToMaybe()
                .Convert(x => customerRepository.FindById(x.Id));

            // The customer is reloaded from the repository by id.
            CheckRequiredCustomerResultDTO checkRequiredCustomerResult = CheckRequiredCustomerForTicketsHandler.CheckRequiredCustomer(tickets, ticketCustomer, amounts);

            if (!checkRequiredCustomerResult.IsValid)
                throw new ArgumentException(checkRequiredCustomerResult.ErrorMessage);
        }

        /// <summary>
        /// Builds an invoice from the single ticket item. When the ticket has a related sales
        /// order, it saves the order and invoices that order. Otherwise it saves the ticket,
        /// invoices it, flushes, and prepares the ticket according to the model's AutoPrepare.
        /// </summary>
        private Maybe<Invoice> CreateInvoiceFromTicket(InvoiceModel xInvoice, GlobalData global, CreateInvoiceParams @params)
        {
            // With FixTotalToPayments set, payments with Paid 30 and 12.5 fix the total at 42.5;
            // otherwise the total stays null.
            var totalToPayment = xInvoice.FixTotalToPayments.IsPresent && xInvoice.FixTotalToPayments.Value
                ? (decimal?)@params.Payments.Sum(x => x.Paid)
                : null;
            // An absent AutoPrint is passed when the sales order is saved.
            var autoPrint = XOptionalNullable<DocumentModelAutoPrint>.NotFound("AutoPrint");
            // IsSingleTicket has already ensured exactly one item.
            var ticketModel = xInvoice.InvoiceItems.Single().Ticket;

            if (ticketModel.RelatedSalesOrder.IsPresent)
            {
                // The validation and invoice creation run only if SaveSalesOrder returns an order;
                // an empty result gives an empty Maybe. This branch neither flushes nor prepares a
                // ticket.
                return SaveSalesOrder(CreateXSalesOrderFrom(xInvoice), global, autoPrint, totalToPayment).Convert(o =>
                {
                    AssertRequiredCustomerIsValid(o.Ticket.AsArray(), @params.Payments.ToArray());
                    return invoiceService.CreateFromOrder(GetSender(@params.OriginPos, @params.User), o.Id, @params);
                });
            }

            var ticket = SaveTicket(ticketModel, global, totalToPayment);

            AssertRequiredCustomerIsValid(ticket.AsArray(), @params.Payments.ToArray());

            var invoice = invoiceService.CreateFromTicket(GetSender(@params.OriginPos, @params.User), ticket.Id, @params);
            // Writes the invoice and ticket changes to the database before the ticket is prepared.
            CurrentSession.Flush();
            PrepareTicket(ticket, xInvoice.AutoPrepare, false);
            return invoice;
        }

        /// <summary>
        /// Refund counterpart of CreateInvoiceFromTicket. A ticket tied to a sales order is
        /// rejected with a message naming the related invoice; otherwise the ticket is saved,
        /// validated, refunded, flushed and prepared.
        /// </summary>
        private Invoice CreateRefundFromTicket(InvoiceModel xInvoice, GlobalData global, CreateRefundParams @params)
        {
            var totalToPayment = xInvoice.FixTotalToPayments.IsPresent && xInvoice.FixTotalToPayments.Value
                ? (decimal?)@params.Payments.Sum(x => x.Paid)
                : null;
            var ticketModel = xInvoice.InvoiceItems.Single().Ticket;

            if (ticketModel.RelatedSalesOrder.IsPresent)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_REFUND_TICKET_FROM_SALES_ORDER,
                    xInvoice.RelatedInvoice.Value.Serie, xInvoice.RelatedInvoice.Value.Number));
            }

            var ticket = SaveTicket(ticketModel, global, totalToPayment);

            AssertRequiredCustomerIsValid(ticket.AsArray(), @params.Payments.ToArray());

            var invoice = invoiceService.RefundFromTicket(GetSender(@params.OriginPos, @params.User), ticket.Id, @params);
            CurrentSession.Flush();
            PrepareTicket(ticket, xInvoice.AutoPrepare, false);
            return invoice;
        }

        /// <summary>
        /// Saves each item as a delivery note, validates the customer against the notes' tickets,
        /// and invoices all the notes together by id, in item order.
        /// </summary>
        private Invoice CreateInvoiceFromNotes(InvoiceModel xInvoice, GlobalData global, CreateInvoiceParams @params)
        {
            var notes = SaveDeliveryNotes(xInvoice, global);
            var tickets = notes.Select(x => x.Ticket).ToArray();

            AssertRequiredCustomerIsValid(tickets, @params.Payments.ToArray());

            var invoice = invoiceService.CreateFromNotes(GetSender(@params.OriginPos, @params.User), 
                notes.Select(x => x.Id).ToArray(), @params);

            CurrentSession.Flush();
            return invoice;
        }

        /// <summary>
        /// Same flow as CreateInvoiceFromNotes but creates a refund from the notes.
        /// </summary>
        private Invoice CreateRefundFromNotes(InvoiceModel xInvoice, GlobalData global, CreateRefundParams @params)
        {
            var notes = SaveDeliveryNotes(xInvoice, global);
            var tickets = notes.Select(x => x.Ticket).ToArray();

            AssertRequiredCustomerIsValid(tickets, @params.Payments.ToArray());

            var invoice = invoiceService.RefundFromNotes(GetSender(@params.OriginPos, @params.User),
                notes.Select(x => x.Id).ToArray(), @params);

            CurrentSession.Flush();
            return invoice;
        }

        /// <summary>
        /// Every item must have content type "D" in any letter case. A model with items "T" and "d"
        /// fails this precondition, since IsSingleTicket rejected it for having two items.
        /// </summary>
        private DeliveryNote[] SaveDeliveryNotes(InvoiceModel xInvoice, GlobalData global)
        {
            Check.Require(xInvoice.InvoiceItems.All(x => x.ContentType.ToUpper() == "D"), "Todos los items de la factura deben ser del tipo 'D'");

            // Saves one delivery note per item, in item order.
            return xInvoice.InvoiceItems.Select(x => SaveDeliveryNote(CreateXDeliveryNoteFrom(x), global)).ToArray();
        }

        /// <summary>
        /// Turns the single ticket item into a sales order model marked "Invoiced". Number and
        /// serie come from the ticket's related sales order, the point of sale and user from the
        /// ticket, and the delivery date from the invoice date; every optional setting is left
        /// absent.
        /// </summary>
        private SalesOrderModel CreateXSalesOrderFrom(InvoiceModel invoice)
        {
            Check.Require(invoice.InvoiceItems.Single().Ticket.RelatedSalesOrder.HasValue, "El pedido de venta relacionado debe tener un valor.");
            var item = invoice.InvoiceItems.Single();
            var ticket = item.Ticket;

            return new SalesOrderModel
            {
                DeliveryDate = XOptionalNullable<DateTime>.Found(nameof(SalesOrderModel.DeliveryDate), invoice.Date),
                Notes = XOptionalNullable<string>.Found(nameof(SalesOrderModel.Notes), ""),
                Number = ticket.RelatedSalesOrder.Value.Number,
                Serie = ticket.RelatedSalesOrder.Value.Serie,
                Pos = ticket.Pos,
                User = ticket.User,
                Status = "Invoiced",
                Ticket = ticket,
                AutoPrepare = XOptionalNullable<DocumentModelAutoPrepare>.NotFound(nameof(SalesOrderModel.AutoPrepare)),
                DeliveryAddress = invoice.InvoiceItems.Single().DeliveryAddress,
                ScheduledPreparation = XOptionalNullable<bool>.NotFound(nameof(SalesOrderModel.ScheduledPreparation)),
                AutoPrint = XOptionalNullable<DocumentModelAutoPrint>.NotFound(nameof(SalesOrderModel.AutoPrint)),
                ProcessedDate = XOptionalNullable<DateTime>.NotFound(nameof(SalesOrderModel.ProcessedDate)),
                Type = XOptionalNullable<SalesOrderType>.NotFound(nameof(SalesOrderModel.Type)),
                CustomerDocumentNumber = invoice.InvoiceItems.Single().CustomerDocumentNumber,
            };
        }

        /// <summary>
        /// Turns a delivery-note item into a delivery note model marked "Invoiced" with empty
        /// notes. The item's Number and Serie must be present, since their values are read
        /// directly.
        /// </summary>
        private DeliveryNoteModel CreateXDeliveryNoteFrom(InvoiceItemModel item)
        {
            return new DeliveryNoteModel
            {
                Notes = XOptionalNullable<string>.Found(nameof(SalesOrderModel.Notes), ""),
                CustomerDocumentNumber = item.CustomerDocumentNumber,
                Number = item.Number.Value,
                Serie = item.Serie.Value,
                Pos = item.Pos,
                User = item.User,
                Status = "Invoiced",
                Ticket = item.Ticket,
                AutoPrepare = XOptionalNullable<DocumentModelAutoPrepare>.NotFound(nameof(SalesOrderModel.AutoPrepare)),
                AutoPrint = XOptionalNullable<DocumentModelAutoPrint>.NotFound(nameof(SalesOrderModel.AutoPrint)),
                DeliveryAddress = item.DeliveryAddress,
                RelatedDeliveryNote = item.RelatedDeliveryNote,
                ProcessedDate = XOptionalNullable<DateTime>.NotFound(nameof(SalesOrderModel.ProcessedDate)),
            };
        }

        /// <summary>
        /// Converts every payment that is not a prepayment, resolving its method through
        /// GetPaymentMethod with a localized error that names the invoice.
        /// </summary>
        private PaymentDTO[] GetPayments(InvoiceModel xInvoice, GlobalData global)
        {
            return xInvoice.Payments
                .Where(x => !x.IsPrepayment)
                .Select(x =>
                 {
                     var method = GetPaymentMethod(x.MethodId, global,
                         Localize.Text(Res.Msg.MSG_INVOICE_WITH_INVALID_PAYMENT_METHOD, x.MethodId, xInvoice.Serie, xInvoice.Number));

                     return new PaymentDTO
                     {
                         AllowExtraInformation = method.AllowExtraInformation,
                         AllowOverPaid = method.AllowOverPaid,
                         Amount = x.PaidAmount - x.ChangeAmount,
                         CardTransaction = new CardTransactionDTO(),
                         ExtraInformation = x.ExtraInformation.IsPresent ? x.ExtraInformation.Value : string.Empty,
                         GiveChange = method.GiveChange,
                         IsCash = method.IsCash,
                         MethodId = method.Id,
                         MethodName = method.Name,
                         TipAmount = x.TipAmount,
                         RegisterTip = method.RegisterTip,
                         UseCardProcessor = method.UseCardProcessor,
                         IsRefundVoucher = method.IsRefundVoucher
                     };
                 })
                .ToArray();
        }
        /// <summary>
        /// Runs after all items are saved and moves serie counters forward in three passes: the
        /// invoices' own series, the delivery-note item series, and the series of related sales
        /// orders. A counter only grows: with LastNumber 100, imported numbers 98 and 103 set it to
        /// 103, while 95 leaves it at 100. Each serie is saved and flushed on its own, and the
        /// result is always valid.
        /// </summary>
        protected override ImportResult AfterSaveItems(IEnumerable<InvoiceModel> items, GlobalData global)
        {
            items.GroupBy(x => x.Serie).Each(group =>
            {
                var serie = global.Series.Single(x => x.Name == group.Key);
                var lastNumberSaved = group.Max(i => i.Number);
                serie.LastNumber = lastNumberSaved > serie.LastNumber ? lastNumberSaved : serie.LastNumber;

                CurrentSession.SaveOrUpdate(serie);
                CurrentSession.Flush();
            });

            // Items without a serie are skipped; within a group only numbered items are counted.
            items.SelectMany(invoice => invoice.InvoiceItems)
                .GroupBy(item => item.Serie)
                .Where(group => group.Key.IsPresent)
                .Each(group =>
                {
                    var serie = global.Series.Single(x => x.Name == group.Key.Value);
                    var lastNumberSaved = group.Where(x => x.Number.IsPresent).Max(y => y.Number.Value);
                    serie.LastNumber = lastNumberSaved > serie.LastNumber ? lastNumberSaved : serie.LastNumber;

                    CurrentSession.SaveOrUpdate(serie);
                    CurrentSession.Flush();
                });

            // Only tickets linked to a sales order take part, keyed by that order's serie.
            items.SelectMany(invoice => invoice.InvoiceItems)
                .Where(i => i.Ticket.RelatedSalesOrder.IsPresent)
                .Select(i => i.Ticket.RelatedSalesOrder.Value)
                .GroupBy(salesOrder => salesOrder.Serie)
                .Each(group =>
                {
                    var serie = global.Series.Single(x => x.Name == group.Key);
                    var lastNumberSaved = group.Max(y => y.Number);
                    serie.LastNumber = lastNumberSaved > serie.LastNumber ? lastNumberSaved : serie.LastNumber;

                    CurrentSession.SaveOrUpdate(serie);
                    CurrentSession.Flush();
                });

            return ImportResult.Valid();
        }

        /// <summary>
        /// Gives the base importer the invoice date as the sort key for models.
        /// </summary>
        protected override Func<InvoiceModel, object> SortExpression => x => x.Date;

        /// <summary>
        /// True only for exactly one item with content type "T" in any letter case; everything else
        /// goes down the delivery-note path.
        /// </summary>
        private bool IsSingleTicket(InvoiceModel xInvoice)
        {
            return xInvoice.InvoiceItems.Count() == 1
                && xInvoice.InvoiceItems.Single().ContentType.ToUpper() == "T";
        }

        /// <summary>
        /// Throws a localized error naming the imported invoice and the related one when the
        /// related invoice is not in the database.
        /// </summary>
        private void EnsureExistsRelatedInvoice(InvoiceModel invoice, RelatedInvoiceModel relatedInvoice)
        {
            if (!ExistsInvoice(relatedInvoice.Serie, relatedInvoice.Number))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_RELATED_INVOICE_NOT_FOUND, invoice.Serie,
                    invoice.Number, relatedInvoice.Serie, relatedInvoice.Number));
            }
        }

        private bool ExistsInvoice(string serie, int number)
        {
            return GetInvoice(serie, number) != null;
        }

        /// <summary>
        /// Queries invoices by the SerialNumber component's SerieName and Number property paths,
        /// which nameof builds as "SerialNumber.SerieName" and "SerialNumber.Number". Returns null
        /// when nothing matches; SingleOrDefault throws when more than one invoice matches.
        /// </summary>
        private Invoice GetInvoice(string serie, int number)
        {
            return CurrentSession.CreateCriteria<Invoice>()
                .Add(Restrictions.Eq(nameof(Invoice.SerialNumber) + "." + nameof(Invoice.SerialNumber.SerieName), serie))
                .Add(Restrictions.Eq(nameof(Invoice.SerialNumber) + "." + nameof(Invoice.SerialNumber.Number), number))
                .List<Invoice>()
                .SingleOrDefault();
        }


        /// <summary>
        /// Localized error text naming the failing invoice's serie and number.
        /// </summary>
        protected override string FormatErrorMessage(InvoiceModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_INVOICE, item.Serie, item.Number);
        }
    }
}
