/*
 * Turns tickets, groups of delivery notes and sales orders into invoices, refunds them, turns a
 * simplified invoice into a standard one, and reopens a ticket invoice as a new ticket. Every
 * creation path goes through the private constructor, which checks the invoice's rules. The same
 * steps then follow each time: save through the params, freeze the source documents, optionally
 * register closing payments in the PoS, submit loyalty and external info, attach TicketBAI and
 * Verifactu data, and raise InvoiceCreatedEvent. Refunds and conversions clone the source ticket
 * as open, invert or re-customer it, and feed it back into Create. Instance methods change
 * payments, customer, tips and processing state, and each raises a domain event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    /// <summary>
    /// Aggregate for an issued invoice. It holds either one ticket or several delivery notes,
    /// wrapped as InvoiceItem, together with the closing payments taken when the invoice was
    /// issued.
    /// </summary>
    public class Invoice : Entity<Invoice>, IProcessableDocument, IHaveExternalInfo
    {
        #region static methods

        /// <summary>
        /// Refunds the simplified invoice in full, then issues a standard invoice for the given
        /// customer from fresh open clones of its content. The new invoice is related to the
        /// simplified one. Both invoices are created in this call, so either one can raise its own
        /// validation exception.
        /// </summary>
        public static Invoice ConvertToStandard(ConvertToStandardParams @params, Invoice basicInvoice)
        {
            Check.Require(basicInvoice != null, "La factura básica no puede ser nula");
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(basicInvoice.Type == DocumentType.BasicInvoice, "Sólo las facuras simplificadas se pueden convertir a estándar. " +
                                                                   "Las devoluciones y facturas estándar no se pueden.");
            // The surcharge flag must match, since both Amount and ApplySurcharge depend on it. A
            // different flag would give the standard invoice different totals from the simplified
            // one it replaces.
            if (@params.Customer.ApplySurcharge != basicInvoice.ApplySurcharge)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CREATE_INVOICE_WITH_DIFFERENT_CUSTOMER_APPLY_SURCHARGE));
            }

            // The refund invoice that is returned here is not kept; creating it is what cancels
            // the simplified invoice.
            Refund(@params.BuildRefundParams(basicInvoice), basicInvoice);

            // A ticket invoice holds exactly one item, so Single() applies. Any other content is a
            // set of delivery notes.
            if (basicInvoice.ContentType != InvoiceContentType.DeliveryNotes)
            {
                return CreateCloningDocuments(@params, basicInvoice.Items.Cast<Ticket>().Single(), basicInvoice);
            }

            return CreateCloningDocuments(@params, basicInvoice.Items.Cast<DeliveryNote>(), basicInvoice);
        }

        /// <summary>
        /// For each original delivery note, clones its ticket as open with payments cleared and
        /// re-applies that note's customer. It then builds a new delivery note tied to the
        /// original, and invoices all the new notes together as a standard invoice.
        /// </summary>
        private static Invoice CreateCloningDocuments(ConvertToStandardParams @params, IEnumerable<DeliveryNote> deliveryNotes, Invoice basicInvoice)
        {
            var newDeliveryNotes = deliveryNotes
                .Select(x =>
                {
                    // The boolean flags are passed as the clone expects. Payments are cleared
                    // right after, so the new invoice is paid only by the closing payments built
                    // in Create.
                    var clonedTicket = x.Ticket.CloneAsOpen(false, false, true);
                    clonedTicket.ClearAllPayments();
                    // No new price list is given, and the original ticket's price list is kept as
                    // the current one, so prices do not change while the customer is re-applied.
                    clonedTicket.SetBuyerCustomer(x.Customer, Maybe<PriceList>.Empty, x.Ticket.PriceList, false, false);

                    var deliveryNoteParams = @params.BuildDeliveryNoteParams(x.DeliveryAddress).RelatesTo(x);
                    return DeliveryNote.Create(deliveryNoteParams, clonedTicket);
                }).ToArray();

            return Create(@params.BuildStandardParams(basicInvoice).RelatesTo(basicInvoice).FromBasicInvoice(basicInvoice), newDeliveryNotes);
        }

        /// <summary>
        /// Single-ticket version of the clone. The cloned ticket gets the customer from the
        /// conversion params rather than the original buyer, and its payments are cleared, so
        /// Create builds the closing payments from the whole pending amount.
        /// </summary>
        private static Invoice CreateCloningDocuments(ConvertToStandardParams @params, Ticket ticket, Invoice basicInvoice)
        {
            var clonedTicket = ticket.CloneAsOpen(false, false, true);
            clonedTicket.ClearAllPayments();
            clonedTicket.SetBuyerCustomer(@params.Customer, Maybe<PriceList>.Empty, ticket.PriceList, false, false);

            return Create(@params.BuildStandardParams(basicInvoice).RelatesTo(basicInvoice).FromBasicInvoice(basicInvoice), clonedTicket);
        }
        
        /// <summary>
        /// Issues an invoice for one open ticket. Validation comes first; then the invoice is
        /// built, saved, and the ticket's cost prices are calculated. After that the ticket and its
        /// payments are frozen, so the ticket cannot be invoiced again (the IsFrozen check below
        /// rejects it). The external submissions and fiscal data come last because each one
        /// receives the finished invoice.
        /// </summary>
        public static Invoice Create(CreateInvoiceParams @params, Ticket ticket)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            // Only basic types may invoice a ticket with no customer, or one whose Id is 0. Every
            // other type needs a persisted customer.
            Check.Require(@params.DocumentType.IsBasic() || (ticket.Customer != null && ticket.Customer.Id != 0),
                "No se puede emitir una factura nominativa de tickets sin cliente");

            if (ticket.IsEmpty)
            {
                throw new EmptyTicketException(ticket.Id);
            }

            if (!ticket.HasValidPayments)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_INVOICE_WITH_INVALID_PAYMENTS));
            }

            // The basic-invoice amount limit is checked before the frozen check and the CIF check.
            // When several rules fail, the limit error is the one reported.
            CheckMaxAllowedAmountForBasicInvoice(@params.DocumentType, new[] { ticket });

            if (ticket.IsFrozen)
            {
                throw new FrozenTicketException(ticket.Id);
            }

           
            // A standard invoice needs the ticket customer's CIF. An empty string fails here with
            // a domain exception before the constructor's Ensure is reached.
            if (@params.DocumentType.IsStandard() && string.IsNullOrEmpty(ticket.Customer.Cif))
            {
                throw new InvalidCustomerCifException(Localize.Text(Res.Msg.MSG_INVALID_CUSTOMER_CIF_TO_CREATE_STANDARD_INVOICE));
            }

            // Refunds have zero or negative amounts, so the minimum-amount rule applies only to
            // non-refund types.
            if (!@params.DocumentType.IsRefund())
            {
                ticket.EnsureMinRequiredAmount();
            }

            // Closing payments cover only what the ticket still owes after its own payments. Those
            // earlier payments reach the invoice as Prepayments through the wrapped item.
            var closingPayments = new PaymentsBuilder(@params.CreationDate, ticket.PendingAmount, @params.Payments).Build();
            var invoice = new Invoice(
                @params.DocumentType,
                @params.GetNextSerialNumber(),
                @params.BusinessDay,
                @params.CreationDate,
                @params.OriginPos.Master,
                @params.User,
                ticket.AsList(),
                closingPayments,
                @params.Notes,
                @params.RelatedInvoice,
                @params.Customer.GetValueOr(ticket.Customer));

            // Saved before the ticket is frozen and before any payment registration or external
            // submission. Those later steps therefore work on an invoice that has already been
            // persisted.
            @params.SaveInvoice(invoice);

            ticket.CalculateCostPrices(@params.CostPriceProvider);

            ticket.Freeze(@params.BusinessDay, @params.CreationDate);
            ticket.FreezePayments(@params.CreationDate);

            if (@params.ShouldRegisterPayments)
            {
                invoice.RegisterClosingPayments();
            }

            @params.SubmitLoyaltyInfo(invoice);
            @params.SubmitToDocumenExternalInfoService(invoice);

            // Each setter accepts data only once and only while its status is Pending. The Null
            // sentinel is stored as "no data", which leaves HasTicketBAIData or HasVerifactuData
            // false.
            invoice.SetTicketBAIData(@params.CreateTicketBAIData(invoice));
            invoice.SetVerifactuData(@params.CreateVerifactuData(invoice));

            invoice.RefundSource = @params.RefundSource;

            DomainEvents.Raise(new InvoiceCreatedEvent(@params.OriginPos, invoice, @params.ShouldBePrinted, @params.ShouldGiftBePrinted, @params.ShouldOpenCashDrawer, @params.OriginalInvoice));

            return invoice;
        }

        /// <summary>
        /// Limits the total of simplified invoices using the opener PoS workplace of the first
        /// ticket. The nets are summed before taking the absolute value. Example: nets 300 and -50
        /// give |250|; with a limit of 400 this passes, while a single net of -450 fails.
        /// </summary>
        public static void CheckMaxAllowedAmountForBasicInvoice(DocumentType documentType, params Ticket[] tickets)
        {
            var maxAllowedBasicInvoicePaymentAmount = tickets.FirstOrDefault().OpenerPos.Workplace.MaxAllowedBasicInvoicePaymentAmount;

            if (documentType.IsBasic() && maxAllowedBasicInvoicePaymentAmount.HasValue &&
                Math.Abs(tickets.Sum(t => t.Amount.Net)) > Math.Abs(maxAllowedBasicInvoicePaymentAmount.Value))
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_BASIC_INVOICE_WITH_MAX_ALLOWED_PAYMENT,
                    maxAllowedBasicInvoicePaymentAmount));
            }
        }
        
        
        /// <summary>
        /// Groups all payments, prepayments included, by method and sums paid minus change in each
        /// group. It throws when any group's absolute total exceeds its method's MaxAllowedPayment.
        /// Example: cash limited to 1000, paid 600 and 500 with no change, gives 1100 and throws.
        /// Methods with no limit are left out.
        /// </summary>
        private static void AssertThereIsNoPaymentMethodGreaterThenItsMaxAllowedPayment(IEnumerable<DocumentPayment> payments)
        {
            var paymentsByMethodShouldNotBeGreaterThanItsMaxAllowedPayment = payments
                .Where(p => p.Method.MaxAllowedPayment.HasValue)
                .GroupBy(p=> p.Method)
                .Select(p => new {Method = p.Key, Amount = p.Sum(pa =>pa.PaidAmount- pa.ChangeAmount)})
                .Where(p => Math.Abs(p.Amount) > p.Method.MaxAllowedPayment)
                .Any();

            if (paymentsByMethodShouldNotBeGreaterThanItsMaxAllowedPayment)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_INVOICE_WITH_PAYMENTS_GREATER_THAN_ITS_MAXALLOWEDPAYMENT));
            }
        }

        /// <summary>
        /// Issues one invoice for several delivery notes. Unlike the ticket path, it registers
        /// closing payments before saving. It freezes only the notes, through their own Freeze with
        /// the creation date, and it requires the customer in the params instead of taking it from
        /// the documents.
        /// </summary>
        public static Invoice Create(CreateInvoiceParams @params, params DeliveryNote[] notes)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(notes != null && notes.Any(), "Debe existir al menos un albarán para crear la factura");
            Check.Require(@params.Customer.HasValue, "El cliente debe tener un valor");

            // Reports the first frozen note by Id, even when several are frozen.
            if (notes.Any(x => x.IsFrozen))
            {
                throw new FrozenDeliveryNoteException(notes.First(x => x.IsFrozen).Id);
            }

            if (notes.Any(x => !x.HasValidPayments))
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_AN_INVOICE_WHEN_A_DELIVERY_NOTE_HAS_INVALID_PAYMENTS));
            }
            
            CheckMaxAllowedAmountForBasicInvoice(@params.DocumentType, notes.Select(n => n.Ticket).ToArray());

            // The amount to pay is taken from all notes together, so one note's credit can offset
            // another's debt before the closing payments are built.
            var toPay = DeliveryNote.GetAmountToPay(notes);
            var closingPayments = new PaymentsBuilder(@params.CreationDate, toPay, @params.Payments).Build();

            // A trainee may not mix the invoice's master PoS with notes from other PoS.
            AssertTraineeUserIsNotMixingPos(@params.User, @params.OriginPos.Master, notes.Select(x => x.Pos).ToArray());

            var invoice = new Invoice(
                @params.DocumentType,
                @params.GetNextSerialNumber(),
                @params.BusinessDay,
                @params.CreationDate,
                @params.OriginPos.Master,
                @params.User,
                notes,
                closingPayments,
                @params.Notes,
                @params.RelatedInvoice,
                @params.Customer.GetValueOrThrow("Se debe asignar un cliente para crear una factura desde un albarán."));

            // Notes are frozen right after the invoice object exists and before it is saved. If
            // the constructor throws, no note is frozen.
            notes.Each(x => x.Freeze(@params.CreationDate));

            if (@params.ShouldRegisterPayments)
            {
                invoice.RegisterClosingPayments();
            }

            @params.SaveInvoice(invoice);

            @params.SubmitLoyaltyInfo(invoice);
            @params.SubmitToDocumenExternalInfoService(invoice);

            invoice.SetTicketBAIData(@params.CreateTicketBAIData(invoice));
            invoice.SetVerifactuData(@params.CreateVerifactuData(invoice));

            invoice.RefundSource = @params.RefundSource;

            DomainEvents.Raise(new InvoiceCreatedEvent(@params.OriginPos, invoice, @params.ShouldBePrinted, @params.ShouldGiftBePrinted, @params.ShouldOpenCashDrawer, @params.OriginalInvoice));

            return invoice;
        }

        /// <summary>
        /// Issues an invoice from a sales order's ticket. Closing payments cover the order's
        /// pending amount. The order, not its ticket, is frozen, and this happens after the invoice
        /// has been saved and the cost prices calculated.
        /// </summary>
        public static Invoice Create(CreateInvoiceParams @params, SalesOrder order)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(order != null, "El pedido no puede ser nulo");
            // Maybe is compared with its Empty value here, while the delivery note path uses
            // HasValue. Both require a customer to be present.
            Check.Require(@params.Customer != Maybe<BuyerCustomer>.Empty, "El cliente no puede estar vacío");
            if (order.IsFrozen)
            {
                throw new FrozenSalesOrderException(order.Id);
            }

            if (!order.HasValidPayments)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_AND_INVOICE_FROM_SALES_ORDER_WITH_INVALID_PAYMENTS));
            }

            CheckMaxAllowedAmountForBasicInvoice(@params.DocumentType, new[] {order.Ticket});

            var ticket = order.Ticket;
            var toPay = order.PendingAmount;
            var closingPayments = new PaymentsBuilder(@params.CreationDate, toPay, @params.Payments).Build();

            AssertTraineeUserIsNotMixingPos(@params.User, @params.OriginPos.Master, order.Pos);

            var invoice = new Invoice(
                @params.DocumentType,
                @params.GetNextSerialNumber(),
                @params.BusinessDay,
                @params.CreationDate,
                @params.OriginPos.Master,
                @params.User,
                new[] {ticket},
                closingPayments,
                @params.Notes,
                @params.RelatedInvoice,
                @params.Customer.GetValueOrThrow("Tengo que tener un cliente para crear una factura desde un pedido."));

            if (@params.ShouldRegisterPayments)
            {
                invoice.RegisterClosingPayments();
            }

            @params.SaveInvoice(invoice);

            order.Ticket.CalculateCostPrices(@params.CostPriceProvider);
            order.Freeze(@params.CreationDate);

            @params.SubmitLoyaltyInfo(invoice);
            @params.SubmitToDocumenExternalInfoService(invoice);

            invoice.SetTicketBAIData(@params.CreateTicketBAIData(invoice));
            invoice.SetVerifactuData(@params.CreateVerifactuData(invoice));

            invoice.RefundSource = @params.RefundSource;

            DomainEvents.Raise(new InvoiceCreatedEvent(@params.OriginPos, invoice, @params.ShouldBePrinted, @params.ShouldGiftBePrinted, @params.ShouldOpenCashDrawer, @params.OriginalInvoice));

            return invoice;
        }

        /// <summary>
        /// Only trainee users are restricted. The invoice PoS is added to the document PoS before
        /// counting distinct values. Example: notes from PoS A and B give 2 and throw; notes all
        /// from A, invoiced on A, give 1 and pass.
        /// </summary>
        private static void AssertTraineeUserIsNotMixingPos(User user, PosBase invoicePos, params PosBase[] documentPos)
        {
            if (!user.IsTrainee)
            {
                return;
            }

            // count distinct
            if (documentPos.Concat(invoicePos.AsArray()).Distinct().Count() > 1)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_AN_INVOICE_FOR_TRAINING_WITH_MIXED_POS));
            }
        }

        #endregion

        /// <summary>
        /// Wrapper that stores a ticket or delivery note in the invoice's item set. Every member
        /// forwards to the wrapped item, and equality follows the wrapped item, so the same
        /// document cannot appear twice in the set.
        /// </summary>
        public class InvoiceItem : IInvoiceItem
        {
            private readonly IInvoiceItem item;

            /// <summary>
            /// Creates a wrapper with no inner item; every forwarding member would then fail until
            /// item is set.
            /// </summary>
            private InvoiceItem()
            {
            }

            public InvoiceItem(IInvoiceItem item)
            {
                this.item = item;
            }

            public int SaleCenterId { get { return item.SaleCenterId; } }
            public BuyerCustomer Customer { get { return item.Customer; } }
            public AbstractAmount Amount { get { return item.Amount; } }
            public AbstractAmount AmountWithoutDiscounts { get { return item.AmountWithoutDiscounts; } }
            public int TicketId { get { return item.TicketId; } }
            public Guid TicketGlobalId { get { return item.TicketGlobalId; } }

            public TicketType TicketType { get { return item.TicketType; } }

            public IEnumerable<TicketLine> Lines
            {
                get { return item.Lines; }
            }

            public Payments Payments
            {
                get { return item.Payments; }
            }

            public IEnumerable<Offer> Offers
            {
                get { return item.Offers; }
            }

            public void UpdateCustomerData(BuyerCustomer newCustomerData)
            {
                item.UpdateCustomerData(newCustomerData);
            }

            public bool HasLoyaltyInfo
            {
                get { return item.HasLoyaltyInfo; }
            }

            public void LoyaltyInfoSubmitted(string printerText)
            {
                item.LoyaltyInfoSubmitted(printerText);
            }

            public string LoyaltyInfoPrinterText
            {
                get { return item.LoyaltyInfoPrinterText; }
            }

            /// <summary>
            /// Gives back the wrapped document, which ContentType and Items use to tell tickets
            /// from delivery notes.
            /// </summary>
            public IInvoiceItem Item
            {
                get { return item; }
            }


            /// <summary>
            /// Two wrappers are equal exactly when their inner items are equal, which agrees with
            /// GetHashCode below.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as InvoiceItem;
                return other != null && Equals(other.item, item);
            }

            public override int GetHashCode()
            {
                return item.GetHashCode();
            }
        }

        /// <summary>
        /// Immutable after construction: type, serial number, dates, items, notes and related
        /// invoice. Closing payments stay the same set but ChangePayments and AddTip change its
        /// contents.
        /// </summary>
        private readonly DocumentType type;
        private readonly SerialNumber serialNumber;
        private readonly DateTime businessDay;
        private readonly DateTime creationDate;
        private readonly ISet<InvoiceItem> items;
        private readonly ISet<DocumentPayment> closingPayments;
        private readonly String notes;
        /// <summary>
        /// For refunds and conversions, the invoice this one was created from. SetBuyerCustomer
        /// passes customer changes on to it.
        /// </summary>
        private readonly Invoice relatedInvoice;
        private DocumentExternalInfo externalInfo;
        /// <summary>
        /// Null while unprocessed; set and cleared only by Process and UndoProcess.
        /// </summary>
        private DateTime? processedDate;
        private User user;
        private PosBase pos;
        /// <summary>
        /// Counts calls to Printed; starts at 0.
        /// </summary>
        private int printCount;
        private TicketBAIData ticketBAIData;
        private VerifactuData verifactuData;
        /// <summary>
        /// Can change after creation through UpdateCustomerData or SetBuyerCustomer, but only while
        /// no fiscal data is attached.
        /// </summary>
        private BuyerCustomer customer;

        /// <summary>
        /// Creates an invoice with empty item and payment sets, empty notes and no fiscal data.
        /// </summary>
        private Invoice()
        {
            items = new HashSet<InvoiceItem>();
            closingPayments = new HashSet<DocumentPayment>();
            notes = string.Empty;
            ticketBAIData = null;
            verifactuData = null;
        }

        /// <summary>
        /// Enforces the invoice rules: a master PoS, non-empty payments dated on the creation date,
        /// one ticket or only delivery notes, a single ticket type, non-empty documents, unwrapped
        /// items and a customer for non-basic types. Payment validity and the per-method limits are
        /// checked only after the fields are set, because they read Amount and Payments.
        /// </summary>
        private Invoice(DocumentType type, SerialNumber serialNumber, DateTime businessDay, DateTime creationDate, PosBase pos, User user,
            IEnumerable<IInvoiceItem> items, IEnumerable<DocumentPayment> closingPayments, String notes, Invoice relatedInvoice, BuyerCustomer customer)
        {
            Check.Require(serialNumber != null, "El número de serie no puede ser nulo");
            Check.Require(pos != null && !pos.IsSlave, "El TPV deber ser un maestro");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(closingPayments != null, "Los pagos de cierre no pueden ser nulos");
            // A payment is rejected only when paid, change and tip are all zero; a payment with
            // only a tip is allowed.
            Check.Require(closingPayments.All(x => x.PaidAmount != decimal.Zero || x.ChangeAmount != decimal.Zero || x.TipAmount != decimal.Zero), "No se pueden añadir pagos sin ningún importe");
            Check.Require(closingPayments.All(x => x.Date == creationDate), "No se pueden añadir pagos con una fecha de creación distinta a la dela factura");
            Check.Require(items.Any(), "La factura debe contener al menos un elemento.");
            // Several items are accepted only when all of them are delivery notes. Two tickets
            // together fail.
            Check.Require(items.Count() == 1 || items.All(x => x is DeliveryNote), "La factura sólo se puede emitir de un único ticket o de varios albaranes. No pueden facturarse varios tickets a la vez.");
            // A single ticket type makes the first item's type stand for the whole invoice in
            // TicketType, Amount and AmountWithoutDiscounts.
            Check.Require(items.GroupBy(x => x.TicketType).Count() == 1, "No se pueden facturar cosas con distinto tipo de impuesto");
            Check.Require(type.IsInvoice(), "El tipo de documento de una factura debe ser factura simplificada o nominativa");
            Check.Require(items.All(x => x.Lines.Any()), "No se puede emitir una factura de un documento vacío");
            // Items must be raw documents. Wrapping an InvoiceItem again would break equality and
            // the type checks on Item.
            Check.Require(items.All(x => !(x is InvoiceItem)), "No puedo crear una factura a partir de InvoiceItem ya wrappeados");
            AssertCustomerIsRequired(type, customer);

            this.type = type;
            this.serialNumber = serialNumber;
            this.businessDay = businessDay;
            this.creationDate = creationDate;
            this.pos = pos;
            this.user = user;
            this.closingPayments = new HashSet<DocumentPayment>(closingPayments.ToList());
            this.notes = notes;
            this.relatedInvoice = relatedInvoice;
            // Each document is wrapped here. Duplicate documents collapse into one set entry
            // through InvoiceItem equality.
            this.items = new HashSet<InvoiceItem>(items.Select(x => new InvoiceItem(x)).ToArray());
            this.customer = customer;
            printCount = 0;

            processedDate = null;

            externalInfo = null;

            // Reads the Customer property, which is now assigned. A basic invoice passes even with
            // no customer.
            Check.Ensure(type.IsBasic() || (Customer != null && !string.IsNullOrEmpty(Customer.Cif)),
                "No se puede crear una factura nominativa sin cif del cliente");

            // Runs after items and payments are set, since HasValidPayments reads Amount and
            // Payments, prepayments included.
            Check.Ensure(this.HasValidPayments(), "Los pagos de la factura no son válidos");

            AssertThereIsNoPaymentMethodGreaterThenItsMaxAllowedPayment(Payments);
        }

        /// <summary>
        /// Private: runs only during creation, once per invoice, and only with Pending data.
        /// </summary>
        private void SetTicketBAIData(TicketBAIData data)
        {
            Check.Require(data != null, "No se puede asignar un TicketBAIData a una factura si está null");
            Check.Require(ticketBAIData == null, "No se puede asignar la información fiscal de ticketBAI más de una vez");
            Check.Require(data.Status == TicketBAIDataSubmissionStatus.Pending, "No se puede poner un data que ya ha sido enviado");
            // The Null sentinel is stored as null, so the getter returns TicketBAIData.Null again
            // and HasTicketBAIData stays false.
            this.ticketBAIData = Equals(data, TicketBAIData.Null) ? null : data;
        }

        /// <summary>
        /// Works the same way as SetTicketBAIData, for Verifactu data.
        /// </summary>
        private void SetVerifactuData(VerifactuData data)
        {
            Check.Require(data != null, "No se puede asignar un VerifactuData a una factura si está null");
            Check.Require(verifactuData == null, "No se puede asignar la información fiscal de verifactu más de una vez");
            Check.Require(data.Status == VerifactuDataInvoiceStatus.Pending, "No se puede poner un data que ya ha sido enviado");
            this.verifactuData = Equals(data, VerifactuData.Null) ? null : data;
        }

        #region some important properties

        /// <summary>
        /// Never returns null: a missing value is shown as the Null sentinel, which the Has*
        /// properties compare against.
        /// </summary>
        public TicketBAIData TicketBAIData { get { return ticketBAIData ?? TicketBAIData.Null; } }
        public VerifactuData VerifactuData { get { return verifactuData ?? VerifactuData.Null; } }
        public bool HasTicketBAIData { get { return !Equals(TicketBAIData, TicketBAIData.Null); } }
        public bool HasVerifactuData { get { return !Equals(VerifactuData, VerifactuData.Null); } }

        #endregion
        
        #region IProcessableDocument Members

        public DateTime? ProcessedDate
        {
            get { return processedDate; }
        }

        #endregion

        #region IHaveExternalInfo Members

        DocumentType IHaveExternalInfo.DocumentType
        {
            get { return this.Type; }
        }

        public bool HasExternalInfo
        {
            get { return this.externalInfo != null; }
        }

        /// <summary>
        /// Can be set only once. Setting null leaves HasExternalInfo false, so a second call is
        /// still allowed.
        /// </summary>
        public void SetExternalInfo(DocumentExternalInfo externalInfo)
        {
            Check.Require(this.externalInfo == null, "La información externa no debe estar establecida previamente");
            this.externalInfo = externalInfo;
        }

        public DocumentExternalInfo ExternalInfo
        {
            get { return this.externalInfo ?? DocumentExternalInfo.Null; }
        }
        #endregion

        /// <summary>
        /// Marks the invoice processed only on the first call. Later calls keep the first date and
        /// raise no event.
        /// </summary>
        public void Process(DateTime processedDate)
        {
            if (!this.processedDate.HasValue)
            {
                this.processedDate = processedDate;

                DomainEvents.Raise(new InvoiceProcessedEvent(this));
            }
        }

        /// <summary>
        /// Clears the processed state; when the invoice is already unprocessed, nothing happens and
        /// no event is raised.
        /// </summary>
        public void UndoProcess()
        {
            if (this.processedDate.HasValue)
            {
                this.processedDate = null;

                DomainEvents.Raise(new InvoiceUnprocessedEvent(this));
            }
        }

        /// <summary>
        /// Payments count as net paid minus change, prepayments included. A positive invoice must
        /// be covered at least in full. A zero or negative invoice must have payments at or below
        /// its amount. Examples: net 50 with 60 paid and 10 change gives 50 and is valid. Net -20
        /// needs payments of -20 or less, so -15 is invalid.
        /// </summary>
        private bool HasValidPayments()
        {
            var invoiceAmountNet = this.Amount.Net;
            var closingPaymentsAmountNet = Payments.Sum(x => x.PaidAmount - x.ChangeAmount);

            return (invoiceAmountNet > 0 && closingPaymentsAmountNet >= invoiceAmountNet) ||
                   (invoiceAmountNet <= 0 && closingPaymentsAmountNet <= invoiceAmountNet);
        }


        /// <summary>
        /// Replaces all closing payments with new ones for the same net amount, and moves the
        /// invoice to the params' PoS and user. Card transactions block the change. When
        /// registration is requested, the old payments are unregistered before the swap and the new
        /// ones are registered after it. The event receives the old payments.
        /// </summary>
        public void ChangePayments(CreateInvoiceParams @params)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            if (this.closingPayments.Any(x => x.CardTransaction != CardTransaction.Null))
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENTS_BECASUSE_EXISTS_CARD_TRANSACTION));
            }

            // Read before anything is cleared: the rebuilt payments must cover the same
            // paid-minus-change total. Example: 100 paid with 20 change gives 80 to pay.
            var amountToPay = this.ClosingAmountToPay;
            if (@params.ShouldRegisterPayments)
            {
                this.UnRegisterClosingPayments();
            }

            var oldClosingPayments = closingPayments.ToArray();

            closingPayments.Clear();
            // The per-method limit is checked right after the swap. A failure there throws after
            // the old payments have been cleared, and possibly unregistered.
            closingPayments.AddAll(new PaymentsBuilder(@params.CreationDate, amountToPay, @params.Payments).Build().ToList());

            AssertThereIsNoPaymentMethodGreaterThenItsMaxAllowedPayment(Payments);
            
            this.pos = @params.OriginPos.Master;
            this.user = @params.User;

            if (@params.ShouldRegisterPayments)
            {
                this.RegisterClosingPayments();
            }

            Check.Ensure(this.HasValidPayments(), "Los pagos de la factura no son válidos");

            DomainEvents.Raise(new InvoicePaymentChangedEvent(this, oldClosingPayments, @params));
        }

        /// <summary>
        /// Net amount of the closing payments: paid minus change, with tips left out. Prepayments
        /// are not included.
        /// </summary>
        public decimal ClosingAmountToPay
        {
            get { return closingPayments.Sum(x => x.PaidAmount - x.ChangeAmount); }
        }

        public decimal ClosingChangeAmount
        {
            get { return closingPayments.Sum(x => x.ChangeAmount); }
        }

        public decimal ClosingPaidAmount
        {
            get { return closingPayments.Sum(x => x.PaidAmount); }
        }

        public DocumentType Type
        {
            get { return type; }
        }

        public RefundSource? RefundSource { get; set; }

        public SerialNumber SerialNumber
        {
            get { return this.serialNumber; }
        }

        public virtual BuyerCustomer Customer
        {
            get { return this.customer; }
        }

        /// <summary>
        /// Taken from the first item; the constructor ensures all items share one ticket type.
        /// </summary>
        public TicketType TicketType
        {
            get { return items.First().TicketType; }
        }

        /// <summary>
        /// Decided by the first wrapped item: a Ticket means a single-ticket invoice, anything else
        /// means delivery notes. The constructor ensures this choice fits all items.
        /// </summary>
        public InvoiceContentType ContentType
        {
            get { return (this.items.First().Item is Ticket) ? InvoiceContentType.SingleTicket : InvoiceContentType.DeliveryNotes; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public DateTime CreationDate
        {
            get { return creationDate; }
        }

        public String Notes
        {
            get { return notes; }
        }

        public User User
        {
            get { return user; }
        }

        public PosBase Pos
        {
            get { return pos; }
        }

        public TicketBAISettings TBAISettings
        {
            get { return pos.Workplace.TicketBAISettings; }
        }

        public bool ApplySurcharge
        {
            get { return Customer != null && Customer.ApplySurcharge; }
        }

        /// <summary>
        /// Unwraps the items. For delivery notes it sorts them by series name, then number, so
        /// callers see a stable order even though the set has none.
        /// </summary>
        public IEnumerable<IInvoiceItem> Items
        {
            get
            {
                var unsortedItems = this.items.Select(x => x.Item).ToArray();
                if (this.ContentType == InvoiceContentType.SingleTicket)
                {
                    return unsortedItems;
                }

                // los albaranes los ordenamos por serie y número de serie
                return unsortedItems.Cast<DeliveryNote>().OrderBy(x => x.SerialNumber.SerieName).ThenBy(x => x.SerialNumber.Number).ToArray();
            }
        }

        public IEnumerable<TicketLine> GetItemsLines()
        {
            return this.items.SelectMany(x => x.Lines);
        }

        /// <summary>
        /// Built fresh on each read from the items' current amounts, so changes to an item's
        /// customer or lines show up here. SetBuyerCustomer relies on this to compare amounts
        /// before and after.
        /// </summary>
        public AbstractAmount Amount
        {
            get
            {
                return new CompositeAmount(items.Select(x => x.Amount), ApplySurcharge, this.items.First().TicketType == TicketType.VatIncluded);
            }
        }

        public AbstractAmount AmountWithoutDiscounts
        {
            get
            {
                return new CompositeAmount(items.Select(x=>x.AmountWithoutDiscounts), ApplySurcharge, items.First().TicketType == TicketType.VatIncluded); 
            }
        }

        /// <summary>
        /// Prepayments come first, then closing payments. HasValidPayments and the per-method limit
        /// both use this combined list.
        /// </summary>
        public IEnumerable<DocumentPayment> Payments
        {
            get { return this.Prepayments.Concat(this.ClosingPayments).ToArray(); }
        }

        public IEnumerable<DocumentPayment> ClosingPayments
        {
            get { return this.closingPayments.ToArray(); }
        }

        public IEnumerable<DocumentPayment> Prepayments
        {
            // The payments that belong to the wrapped documents themselves, read through Items, so
            // delivery notes give them in sorted order.
            get { return this.Items.SelectMany(x => x.Payments).ToArray(); }
        }

        /// <summary>
        /// Turns every payment with a non-zero tip into a TipPayment. Prepayment tips are included,
        /// and negative tips too.
        /// </summary>
        public IEnumerable<TipPayment> Tips
        {
            get
            {
                return this.Payments.Where(p => p.TipAmount != 0).Select(p =>
                    new TipPayment(p.Pos, p.Date, p.Method, p.TipAmount, p.CardTransaction)).ToArray();
            }
        }

        public int PrintCount
        {
            get { return printCount; }
        }

        /// <summary>
        /// Closing payments only; prepayments are not included.
        /// </summary>
        public decimal PaidAmount
        {
            get { return this.closingPayments.Sum(x => x.PaidAmount); }
        }

        public decimal ChangeAmount
        {
            get { return this.closingPayments.Sum(x => x.ChangeAmount); }
        }

        public Invoice RelatedInvoice
        {
            get { return this.relatedInvoice; }
        }

        public void Printed()
        {
            this.printCount += 1;
        }

        public bool HasLoyaltyInfo
        {
            get { return this.items.Any(x => x.HasLoyaltyInfo); }
        }

        /// <summary>
        /// Passes the printer text only to items that have loyalty info. Calling this on an invoice
        /// without loyalty info fails the precondition.
        /// </summary>
        public void LoyaltyInfoSubmitted(string printerText)
        {
            Check.Require(this.HasLoyaltyInfo, "No se debería enviar una factura que no tiene información de fidelización.");

            this.items.ToList().Where(x => x.HasLoyaltyInfo).ToList().ForEach(x => x.LoyaltyInfoSubmitted(printerText));
        }

        /// <summary>
        /// Follows the Items order, so for delivery notes the ids are in series and number order.
        /// </summary>
        public int[] GetTicketIds()
        {
            return this.Items.Select(x => x.TicketId).ToArray();
        }

        public Guid[] GetTicketGlobalIds()
        {
            return this.Items.Select(x => x.TicketGlobalId).ToArray();
        }

        #region Operations

        /// <summary>
        /// Registers only the closing payments; prepayments are left as they are.
        /// </summary>
        private void RegisterClosingPayments()
        {
            ClosingPayments.RegisterInPos();
        }

        /// <summary>
        /// Unregisters closing payments in order. It stops at the first payment whose PoS day is
        /// open and was opened after that payment's date, so later payments in the loop stay
        /// registered.
        /// </summary>
        private void UnRegisterClosingPayments()
        {
            foreach (var payment in ClosingPayments)
            {
                if (payment.Pos.IsDayOpened && payment.Pos.OpenDate > payment.Date)
                    return;

                payment.UnregisterFromPos();
            }
        }

        /// <summary>
        /// Replaces the customer data. This is refused once TicketBAI or Verifactu data is
        /// attached, and for a standard invoice when the new customer has no CIF. Basic invoices
        /// accept any customer, including one without a CIF.
        /// </summary>
        public void UpdateCustomerData(BuyerCustomer newCustomerData)
        {
            if (HasTicketBAIData)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_OR_UPDATE_CUSTORMER_FROM_INVOICE_WITH_TICKET_BAI));
            }

            if (HasVerifactuData)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_OR_UPDATE_CUSTORMER_FROM_INVOICE_WITH_VERIFACTU));
            }

            if (Type.IsStandard() && string.IsNullOrEmpty(newCustomerData.Cif))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_CUSTOMER_FOR_STANDARD_INVOICE));
            }

            this.customer = newCustomerData;

            DomainEvents.Raise(new InvoiceCustomerDataUpdatedEvent(this));
        }

        /// <summary>
        /// Gives a customer to a simplified single-ticket invoice that has none yet (null or Id 0).
        /// The customer must not apply surcharge. The change is applied to the related invoice
        /// first, then to the ticket, and the invoice amount must not change.
        /// </summary>
        public void SetBuyerCustomer(BuyerCustomer buyer)
        {
            if (HasTicketBAIData)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_OR_UPDATE_CUSTORMER_FROM_INVOICE_WITH_TICKET_BAI));
            }

            if (HasVerifactuData)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_OR_UPDATE_CUSTORMER_FROM_INVOICE_WITH_VERIFACTU));
            }

            if (Type.IsStandard())
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ASSIGN_CUSTOMER_ON_STANDARD_INVOICE));
            }

            if (Customer != null && Customer.Id > 0)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ASSIGN_CUSTOMER_ON_INVOICE_WITH_ALREADY_ASSIGNED_CUSTOMER));
            }

            // A surcharge customer would change the totals, which the amount check below would
            // also reject.
            if (buyer.ApplySurcharge)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ASSIGN_CUSTOMER_THAT_APPLY_SURCHARGE));
            }

            if (ContentType == InvoiceContentType.DeliveryNotes)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ASSIGN_CUSTOMER_TO_INVOICE_OF_DELIVERY_NOTES));
            }

            if (RelatedInvoice != null)
            {
                // Done before this invoice is changed. An exception from the related invoice
                // leaves this one untouched.
                RelatedInvoice.SetBuyerCustomer(buyer);
            }

            var totalAmount = this.Amount.Net;
            var ticket = this.Items.Single().As<Ticket>();
            // The ticket's own price list is passed for both price-list arguments, so prices stay
            // as they are and the net amount check can hold.
            ticket.SetBuyerCustomer(buyer, ticket.PriceList, ticket.PriceList, false, false);
            customer = buyer;

            Check.Ensure(totalAmount == this.Amount.Net, "No se puede asignar un cliente que cambie el importe del ticket");
            DomainEvents.Raise(new InvoiceCustomerDataUpdatedEvent(this));
        }

        /// <summary>
        /// Adds a closing payment that holds only the tip: paid and change are 0, so
        /// ClosingAmountToPay and HasValidPayments stay the same. The tip is registered in its PoS
        /// right away, whatever the registration setting was at creation.
        /// </summary>
        public void AddTip(TipPayment tip)
        {
            var payment = new DocumentPayment(tip.Pos, tip.Date, tip.Method, 0, 0, tip.Amount, "", tip.CardTransaction);
            closingPayments.Add(payment);
            payment.RegisterInPos();

            DomainEvents.Raise(new InvoiceTipAddedEvent(this));
        }

        /// <summary>
        /// Net cash in the closing payments: paid minus change, cash methods only.
        /// </summary>
        public decimal GetClosingCashAmount()
        {
            return closingPayments.Where(x => x.Method.IsCash).Sum(x => x.PaidAmount - x.ChangeAmount);
        }

        public DocumentPayment[] GetClosingCardTransactions()
        {
            return closingPayments.Where(x => x.CardTransaction != CardTransaction.Null).ToArray();
        }

        /// <summary>
        /// Returns false with a localized reason for the first rule that fails. The rules are
        /// checked in this order: an open business day, the same day as the invoice, non-zero
        /// closing payments, no card transactions, and no cash when cash control is on. Example: an
        /// invoice on a PoS with cash control, paid 30 in cash, gives the cash-control reason.
        /// </summary>
        public bool CanChangePaymentsOn(DateTime? businessDay, out string reason)
        {
            reason = "";
            if (!businessDay.HasValue)
            {
                reason = Localize.Text(Res.Msg.MSG_CURRENT_BUSINESS_DAY_IS_CLOSED);
                return false;
            }

            if (businessDay != BusinessDay)
            {
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENT_OF_INVOICE_CREATED_IN_OTHER_BUSINESS_DAY);
                return false;
            }

            // Zero means nothing was paid at closing, which happens when prepayments covered the
            // full amount.
            if (ClosingAmountToPay == 0)
            {
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENT_OF_INVOICE_WITHOUT_CLOSING_PAYMENTS);
                return false;
            }

            if (GetClosingCardTransactions().Any())
            {
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENT_OF_INVOICE_CREATED_WITH_CARD_TRANSACTIONS);
                return false;
            }

            if (GetClosingCashAmount() > 0 && this.Pos.CashControl.Enabled)
            {
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENT_OF_INVOICE_CREATED_ON_OTHER_POS_WITH_CASH_CONTROL);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the two basic types may have no customer. Every other document type passes only
        /// with a non-null customer.
        /// </summary>
        private static void AssertCustomerIsRequired(DocumentType type, BuyerCustomer customer)
        {
            switch (type)
            {
                case DocumentType.BasicInvoice:
                case DocumentType.BasicRefund:
                    break;

                default:
                    if (customer == null)
                    {
                        throw new DomainException("El cliente no puede ser nulo.");
                    }

                    break;
            }
        }

        #endregion

        public override string ToString()
        {
            return $"Factura/{Id}: {SerialNumber}";
        }

        /// <summary>
        /// Refunds a simplified or standard invoice. A single ticket is cloned as open and
        /// inverted; prepayments are either kept and registered again in the PoS or cleared.
        /// Delivery notes are refunded through the private overload, which clones each note.
        /// </summary>
        public static Invoice Refund(CreateRefundParams @params, Invoice original)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(original != null, "La factura original no puede ser nula");
            Check.Require(original.Type.IsIn(DocumentType.BasicInvoice, DocumentType.StandardInvoice), "No se puede realizar una devolución sobre una devolución");

            // Links the refund params to the original before any params are built from them.
            @params.RelatesTo(original);

            if (original.ContentType == InvoiceContentType.SingleTicket)
            {
                var ticket = original.Items.Cast<Ticket>().Single()
                    .CloneAsOpen(false, false, true);
                ticket.Invert();

                if (@params.KeepPrepayments)
                {
                    ticket.Payments.RegisterInPos();
                } else
                {
                    ticket.ClearAllPayments();
                }

                // The inverted clone must have a zero or negative net amount, which
                // RefundNegativeTicket requires.
                return RefundNegativeTicket(@params, ticket);
            }
            return Refund(@params, original.Items.Cast<DeliveryNote>());
        }

        /// <summary>
        /// Only zero or negative tickets go on to Create as refund invoices. The refund params
        /// supply the creation params.
        /// </summary>
        private static Invoice RefundNegativeTicket(CreateRefundParams @params, Ticket ticket)
        {
            Check.Require(ticket.Amount.Net <= 0, "El importe neto del ticket debe ser menor o igual que 0");

            return Create(@params.BuildCreateInvoiceParams(), ticket);
        }

        /// <summary>
        /// Refunds an open ticket whose payment balance is zero. A positive ticket is inverted
        /// first, so the refund invoice always has a net of zero or less.
        /// </summary>
        public static Invoice Refund(CreateRefundParams @params, Ticket ticket)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(ticket != null, "El ticket no puede ser nulo");

            if (ticket.Payments.Amount != 0)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_REFUND_A_TICKET_WITH_BALANCE_OTHER_THAN_ZERO));
            }

            if (ticket.Amount.Net > 0)
            {
                ticket.Invert();
            }

            return RefundNegativeTicket(@params, ticket);
        }

        /// <summary>
        /// Invoices the notes as a refund. Their combined net must be below zero; a zero total is
        /// rejected.
        /// </summary>
        public static Invoice Refund(CreateRefundParams @params, params DeliveryNote[] notes)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(notes != null && notes.Any(), "Debe haber al menos un albarán");
            Check.Require(notes.Sum(x => x.Amount.Net) < 0, "Sólo se pueden devolver un conjunto de albaranes cuyo pago pendiente sea a devolver");

            return Create(@params.BuildCreateInvoiceParams(), notes);
        }

        /// <summary>
        /// Refunds a sales order whose net amount is negative; the order's own Create path does the
        /// checks and freezing.
        /// </summary>
        public static Invoice Refund(CreateRefundParams @params, SalesOrder salesOrder)
        {
            Check.Require(@params != null);
            Check.Require(salesOrder != null);
            Check.Require(salesOrder.Amount.Net < 0, "Sólo se pueden devolver pedidos cuyo pago pendiente sea a devolver");

            return Create(@params.BuildCreateInvoiceParams(), salesOrder);
        }

        /// <summary>
        /// For each note, clones its ticket as open and inverts it. Prepayments are kept and
        /// registered, or cleared, as with single tickets. A new refund delivery note tied to the
        /// original is created, and all of them are invoiced together.
        /// </summary>
        private static Invoice Refund(CreateRefundParams @params, IEnumerable<DeliveryNote> deliveryNotes)
        {
            var refundedDeliveryNotes = deliveryNotes
                .Select(x =>
                {
                    var clonedTicket = x.Ticket.CloneAsOpen(false, false, true);
                    clonedTicket.Invert();
                    if (@params.KeepPrepayments)
                    {
                        clonedTicket.Payments.RegisterInPos();
                    }
                    else
                    {
                        clonedTicket.ClearAllPayments();
                    }

                    var deliveryNoteParams = @params.BuildCreateDeliveryNoteParams(x.DeliveryAddress).RelatesTo(x);
                    return DeliveryNote.Create(deliveryNoteParams, clonedTicket);
                }).ToArray();

            return Create(@params.BuildCreateInvoiceParams(), refundedDeliveryNotes);
        }

        /// <summary>
        /// Cancels a ticket invoice with a full refund and then copies its content into a new open
        /// ticket. The returned ticket is the one that can be edited. Invoices of delivery notes
        /// cannot be reopened.
        /// </summary>
        public static Ticket Reopen(ReopenInvoiceParams reopenParams, Invoice originalInvoice)
        {
            if (originalInvoice.ContentType == InvoiceContentType.DeliveryNotes)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_REOPEN_INVOICE_WITH_DELIVERY_NOTES));

            // The refund comes first, so the original is cancelled before its content is copied to
            // a new ticket.
            Refund(reopenParams.CreateRefundParams(originalInvoice), originalInvoice);
            var newTicket = reopenParams.CreateNewTicket();
            // The clone's second flag differs from the one used in the refund and conversion
            // paths.
            var ticketToReopen = ((Ticket)originalInvoice.Items.Single())
                .CloneAsOpen(false, true, true);

            ticketToReopen.ReopenTo(newTicket);

            // The copied ticket's payments are registered in the PoS again, so they still count
            // for the reopened ticket.
            ticketToReopen.Payments.RegisterInPos();

            DomainEvents.Raise(new InvoiceReopenedEvent(originalInvoice, newTicket));

            return newTicket;
        }
    }
}
