/*
 * Models a delivery note: a numbered document that wraps one ticket and takes its amounts, lines,
 * payments and customer from that ticket. The static methods are the only paths shown that build
 * or remove notes. Create checks the ticket, builds the note, attaches the payments, saves it,
 * freezes the ticket, submits it to the external info service and raises an event. Cancel builds
 * an inverted note through Create, Reopen turns a note back into a draft ticket and deletes it,
 * and DeliverInternalOrders fills a target ticket from sales orders before calling Create.
 * Instance state changes through a few guarded methods, and each change raises a domain event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Domain.Documents
{
    /// <summary>
    /// Identity comes from the Entity base class. Customer, amounts and payments are read live from
    /// the wrapped ticket, so any change to that ticket shows here too.
    /// </summary>
    public class DeliveryNote : Entity<DeliveryNote>, IInvoiceItem, IProcessableDocument, IMovementOrigin, IHaveExternalInfo
    {
        /// <summary>
        /// Set once by the private constructor. It holds the lines, payments, tips and customer
        /// that most properties below delegate to.
        /// </summary>
        private readonly Ticket ticket;
        private readonly DateTime creationDate;
        private readonly PosBase pos;
        private readonly User user;
        private readonly SerialNumber serialNumber;
        private readonly DateTime businessDay;

        private Address deliveryAddress;
        /// <summary>
        /// Null until Freeze runs, and IsFrozen is derived from it; no member of this class clears
        /// it again.
        /// </summary>
        private DateTime? frozenDate;
        private int printCount;
        /// <summary>
        /// Written by Process only while it is null, and cleared by UndoProcess.
        /// </summary>
        private DateTime? processedDate;
        private readonly string notes;
        private readonly DeliveryNote relatedDeliveryNote;

        /// <summary>
        /// Stays null until SetExternalInfo runs. The ExternalInfo getter swaps null for
        /// DocumentExternalInfo.Null.
        /// </summary>
        private DocumentExternalInfo externalInfo;
        private string customerDocumentNumber;
        /// <summary>
        /// The constructor copies the given orders into a HashSet, so duplicates collapse under
        /// SalesOrder equality.
        /// </summary>
        private readonly ISet<SalesOrder> relatedSalesOrders;

        /// <summary>
        /// Returns the combined net of the notes minus everything already paid on them. For
        /// example, if the composite net is 150 and the notes hold payments of 20 and 10, the
        /// result is 120.
        /// </summary>
        public static decimal GetAmountToPay(params DeliveryNote[] notes)
        {
            // Mixing customers, ticket types or surcharge modes would make one composite amount
            // meaningless, so each of these is a precondition.
            Check.Require(notes.Any(), "Al menos debe existir un albarán");
            Check.Require(notes.Select(x => x.Customer.Id).Distinct().Count() == 1, "Todos los albaranes deben ser para el mismo cliente");
            Check.Require(notes.Select(x => x.TicketType).Distinct().Count() == 1, "Todos los albaranes deben ser IVA incluido o no incluido");
            Check.Require(notes.Select(x => x.ApplySurcharge).Distinct().Count() == 1, "Todos los albaranes deben aplicar recargo o no");

            // Only the first note is read because the checks above already proved all notes agree
            // on these values.
            var applySurcharge = notes.First().Customer.ApplySurcharge;
            var isVatIncluded = notes.First().TicketType == TicketType.VatIncluded;
            return new CompositeAmount(notes.Select(x => x.Amount), applySurcharge, isVatIncluded).Net
                - notes.Sum(x => x.Payments.Amount);
        }

        public static DeliveryNote Create(CreateDeliveryNoteParams @params, Ticket ticket)
        {
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            if (ticket.IsEmpty)
            {
                throw new EmptyTicketException(ticket.Id);
            }

            if (ticket.IsFrozen)
            {
                throw new FrozenTicketException(ticket.Id);
            }

            // Both ticket steps run before a serial number is drawn, so a failure here consumes no
            // number and saves nothing.
            ticket.EnsureMinRequiredAmount();
            ticket.CalculateCostPrices(@params.CostPriceProvider);

            var result = new DeliveryNote(
                @params.GetNextSerialNumber(),
                @params.BusinessDay,
                @params.CreationDate,
                @params.OriginPos.Master,
                @params.User,
                ticket,
                @params.Notes,
                @params.DeliveryAddress,
                @params.RelatedDeliveryNote,
                @params.CustomerDocumentNumber,
                @params.RelatedOrders);

            // Payments are attached before SaveDeliveryNote so the note is saved already holding
            // them.
            var newPayments = new PaymentsBuilder(@params.CreationDate, @params.PrepayAmount, @params.CollectedAmounts).Build();
            result.AddNewPayments(newPayments);
            @params.SaveDeliveryNote(result);

            // The ticket is frozen in every case, but the note itself is frozen at once only when
            // it cannot be invoiced.
            ticket.Freeze(@params.BusinessDay, @params.CreationDate);
            if (!@params.CanBeInvoiced)
            {
                result.Freeze(@params.CreationDate);
            }

            // Submission runs after the freezes, so the service receives the note in its final
            // state for this call.
            @params.SubmitToDocumenExternalInfoService(result);

            DomainEvents.Raise(new DeliveryNoteCreatedEvent(@params.OriginPos, result, @params.PrintHasBeenRequested, newPayments.ToArray()));

            return result;
        }

        /// <summary>
        /// Builds a second note that reverses the given one, then freezes both. Notes that are
        /// frozen, carry a nonzero payment balance or carry tips are refused.
        /// </summary>
        public static DeliveryNote Cancel(CreateDeliveryNoteParams @params, DeliveryNote noteToCancel)
        {
            Check.Require(noteToCancel != null, "El albarán a cancelar no puede ser nulo");
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");

            if (noteToCancel.IsFrozen)
            {
                throw new FrozenDeliveryNoteException(noteToCancel.Id);
            }

            if (noteToCancel.Ticket.Payments.Amount != 0)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_DELIVERY_NOTE_WITH_BALANCE_OTHER_THAN_ZERO));
            }

            if (noteToCancel.Tips.Sum(x => x.Amount) != 0)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_DELIVERY_NOTES_WITH_TIPS));
            }

            // A trainee may only cancel notes created under their own master POS.
            if (@params.User.IsTrainee && !Equals(noteToCancel.Pos, @params.OriginPos.Master))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_DELIVERY_NOTE_FOR_TRAINING_FROM_OTHER_POS));
            }

            // Create would normally submit the new note before it is frozen. The submitter is
            // swapped for a no-op during Create and restored afterwards, so the cancellation note
            // is submitted exactly once, already frozen.
            var fnSubmitToDocumenExternalInfoService = @params.SubmitToDocumenExternalInfoService;
            @params.SubmitToDocumenExternalInfoServiceUsing(note => { });

            var result = CreateCancellationNote(@params, noteToCancel,
                Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_CREATED_TO_CANCEL, noteToCancel.SerialNumber));

            // Both notes are frozen with the same creation date, so the original can no longer
            // take payments or be reopened.
            noteToCancel.Freeze(@params.CreationDate);
            result.Freeze(@params.CreationDate);

            @params.SubmitToDocumenExternalInfoServiceUsing(fnSubmitToDocumenExternalInfoService);
            @params.SubmitToDocumenExternalInfoService(result);

            DomainEvents.Raise(new DeliveryNoteCancelledEvent(noteToCancel, result));

            return result;
        }

        /// <summary>
        /// Turns a note back into an editable draft ticket and deletes the note and its old ticket.
        /// Frozen notes are refused.
        /// </summary>
        public static Ticket Reopen(ReopenDeliveryNoteParams @params, DeliveryNote noteToReopen)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");

            if (noteToReopen.IsFrozen)
            {
                throw new FrozenDeliveryNoteException(noteToReopen.Id);
            }

            // A line counts as coupon-linked if it consumed a coupon code or if any coupon is
            // found for its global id. Either case blocks reopening.
            if (noteToReopen.Lines.Any(x => !string.IsNullOrEmpty(x.ConsumedCouponCode)
                                             || @params.GetCouponByLineId(x.GlobalId).Any()))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_REOPEN_DELIVERY_NOTE_WITH_COUPONS));
            }

            // The draft is built from the note before anything is deleted, so its data is still
            // readable.
            var createdDraft = DeliveryNoteDraft.Create(
                new CreateDeliveryNoteDraftParams(noteToReopen, @params.CreateNewTicket, @params.SaveDraft));

            @params.SubmitDeletionToDocumenExternalInfoService(noteToReopen);

            // The event is raised while the note still exists. Card transactions are removed from
            // the ticket before the note and the ticket are deleted.
            DomainEvents.Raise(new DeliveryNoteReopenedEvent(noteToReopen, createdDraft));
            noteToReopen.Ticket.RemoveCardTransactions();
            @params.DeleteNote(noteToReopen);
            noteToReopen.Ticket.Deleted();
            @params.DeleteTicket(noteToReopen.Ticket);

            return createdDraft.Ticket;
        }

        /// <summary>
        /// Clones the original ticket as open and inverts it. Its payments are cleared, so the
        /// cancellation carries only what Create builds from the params, and it goes through the
        /// full Create path with the given notes.
        /// </summary>
        private static DeliveryNote CreateCancellationNote(CreateDeliveryNoteParams @params, DeliveryNote noteToCancel, string notes)
        {
            var ticket = noteToCancel.Ticket
                .CloneAsOpen(false, false);
            ticket.Invert();

            ticket.ClearAllPayments();

            return Create(@params.SetNotes(notes), ticket);
        }

        /// <summary>
        /// Serves sales orders into targetTicket and creates one note from it. Any leftover
        /// quantities are returned as pairs of a new pending order and the order it came from.
        /// </summary>
        public static DeliveryNote DeliverInternalOrders(CreateDeliveryNoteFromSalesOrderParams @params, Ticket targetTicket, out (SalesOrder pending, SalesOrder originOrder)[] pendingOrders)
        {
            // Every order line needs a delivered quantity entry, even a zero one. In
            // CreateNewOrder mode, at least one quantity must be nonzero.
            Check.Require(@params.SalesOrders.SelectMany(x => x.Ticket.Lines).Count() <= @params.DeliveredQuantities.Length,
                "Se deben servir todas las líneas de los pedidos aunque estén a cero.");
            Check.Require(@params.ServeMode != InternalOrderServeMode.CreateNewOrder || @params.DeliveredQuantities.Any(x => x.Quantity != 0),
                "Al menos una cantidad a entregar debe ser distinta de 0");

            var createDeliveryNoteParams = @params.BuildCreateDeliveryNoteParams();
            pendingOrders = ServeLinesToTicketAndGetPendingOrders(@params, targetTicket, createDeliveryNoteParams);
            AdjustDiscountsAndRounding(@params, targetTicket);

            // The first flush sends the pending tickets and orders written while serving to the
            // database before Create. The second sends the new note before the delivered event is
            // raised.
            UnitOfWork.CurrentSession.Flush();
            var result = Create(createDeliveryNoteParams, targetTicket);
            UnitOfWork.CurrentSession.Flush();

            DomainEvents.Raise(new SalesOrdersDeliveredEvent(@params.SalesOrders));

            return result;
        }

        /// <summary>
        /// The orders' summed net is treated as the target. For example, order nets of 10.00 and
        /// 5.01 give 15.01, and if the picked ticket computes 15.00, FixNet is called with 15.01.
        /// Nothing changes when the two already match.
        /// </summary>
        private static void AdjustDiscountsAndRounding(CreateDeliveryNoteFromSalesOrderParams @params,
            Ticket targetTicket)
        {
            var netSaleOrders = @params.SalesOrders.Sum(x => x.Amount.Net);
            var netPicking = targetTicket.Amount.Net;

            if (netSaleOrders != netPicking)
            {
                targetTicket.FixNet(netSaleOrders);
            }
        }

        /// <summary>
        /// For each order, this adds the delivered lines to the target ticket with their lots,
        /// serves those quantities on the order and records any pending remainder. It then moves
        /// the order's payments over and freezes the order.
        /// </summary>
        private static (SalesOrder pending, SalesOrder originOrder)[] ServeLinesToTicketAndGetPendingOrders(CreateDeliveryNoteFromSalesOrderParams @params, Ticket targetTicket, CreateDeliveryNoteParams createDeliveryNoteParams)
        {
            var pendingOrders = new List<(SalesOrder pending, SalesOrder originOrder)>();

            foreach (var originOrder in @params.SalesOrders)
            {
                // Only delivered quantities tagged with this order's id are used, so entries for
                // other orders are ignored here.
                var ticketLines = @params.DeliveredQuantities
                    .Where(x => x.SaleOrderId == originOrder.Id)
                    .ToArray();

                ticketLines.Each(deliveredQuantity =>
                {
                    // First throws if no line of this order has the given id, so a quantity
                    // pointing at an unknown line aborts the whole delivery.
                    var ticketLine = originOrder.Ticket.Lines.First(l => deliveredQuantity.SaleOrderLineId == l.Id);
                    targetTicket.AddLine(ticketLine.UserId, ticketLine.WarehouseId, ticketLine.Product.SetLot(deliveredQuantity.Lot),
                        ticketLine.Addins.ToArray(), deliveredQuantity.Quantity, true);
                });

                // servir el pedido
                originOrder.ServeQuantitiesAndGetPendingTicket(ticketLines)
                    .Convert(
                        (ticket) => SavePendingTicketAndGetPendingOrders(@params, ticket, originOrder)
                    )
                    .Apply(
                        pending => pendingOrders.Add(pending)
                    );

                // Clones are added to the target ticket and the order's own payments are then
                // cleared, so each payment remains only on the delivery note's ticket.
                if (originOrder.Payments.Any())
                {
                    targetTicket.Payments.Add(originOrder.Payments
                        .Select(x => x.Clone()).ToArray()
                    );
                }

                originOrder.Ticket.ClearAllPayments();
                originOrder.Freeze(createDeliveryNoteParams.CreationDate);
            }

            return pendingOrders.ToArray();
        }

        /// <summary>
        /// Saves the remaining ticket first, then wraps it in a new Standard sales order. The order
        /// takes its serial from the POS series, using the trainee series for trainee users. It
        /// keeps the origin order's business day, POS, user, delivery address and customer document
        /// number, and has no collected amounts and zero prepay.
        /// </summary>
        private static (SalesOrder pending, SalesOrder originOrder) SavePendingTicketAndGetPendingOrders(CreateDeliveryNoteFromSalesOrderParams @params, Ticket pendingTicket, SalesOrder originOrder)
        {
            // guardar ticket del pendiente
            @params.SavePendingTicket(pendingTicket);

            var newOrder =
                SalesOrder.Create(
                    new CreateSalesOrderParams(
                        @params.Pos.GetSerieProvider(@params.SeriesOrigin).GetSalesOrderSerie(@params.User.IsTrainee)
                            .GenerateSerialNumber,
                        originOrder.BusinessDay, originOrder.Pos, originOrder.User,
                        Enumerable.Empty<CollectAmount>(), 0, originOrder.DeliveryAddress, SalesOrderType.Standard).SaveUsing(@params.SavePendingSalesOrder).SetCustomerDocumentNumber(
                            originOrder.CustomerDocumentNumber),
                    pendingTicket);

            // If quantities are served exactly we should create a cancellation for that new sales order
            if (@params.ServeMode == InternalOrderServeMode.CancelPending)
            {
                Cancellation.Create(new CreateCancellationParams(newOrder.Pos, newOrder.User, newOrder.BusinessDay, SystemTime.NowTruncToSeconds(),
                    CancellationType.Other, Localize.Text(Res.Msg.MSG_SALE_ORDER_PENDING_QUANTITY_DISCARDED, newOrder.SerialNumber, originOrder.SerialNumber)).SaveUsing(@params.SaveCancelledPendingSalesOrder)
                    , newOrder);
            }

            return (newOrder, originOrder);
        }

        /// <summary>
        /// Leaves every field at its default; the checks below apply only through the private
        /// constructor that Create uses.
        /// </summary>
        protected DeliveryNote()
        {
        }

        /// <summary>
        /// Requires a ticket whose customer has a nonzero id, a master POS, a user, a serial number
        /// and a non-null customer document number. An empty string passes that last check.
        /// </summary>
        private DeliveryNote(SerialNumber serialNumber, DateTime businessDay, DateTime creationDate, PosBase pos,
            User user, Ticket ticket, string notes, Address deliveryAddress, DeliveryNote relatedDeliveryNote, string customerDocumentNumber, IEnumerable<SalesOrder> relatedSalesOrders)
        {
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            Check.Require(ticket.Customer != null && ticket.Customer.Id != 0, "El ticket debe tener un cliente válido");
            Check.Require(serialNumber != null, "El número de serie no puede ser nulo");
            Check.Require(pos != null && !pos.IsSlave, "El TPV deber ser un maestro");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(customerDocumentNumber != null, "El número del documento no puede ser null");

            this.ticket = ticket;
            this.pos = pos;
            this.user = user;
            this.serialNumber = serialNumber;
            this.creationDate = creationDate;
            this.notes = notes;
            this.deliveryAddress = deliveryAddress;
            this.relatedDeliveryNote = relatedDeliveryNote;
            this.customerDocumentNumber = customerDocumentNumber;
            this.businessDay = businessDay;
            this.relatedSalesOrders = new HashSet<SalesOrder>(relatedSalesOrders);

            // A new note starts unprinted, unprocessed and without external info.
            printCount = 0;
            processedDate = null;
            externalInfo = null;
        }

        /// <summary>
        /// The setter keeps the constructor's rule: empty is allowed, null is rejected.
        /// </summary>
        public string CustomerDocumentNumber
        {
            get { return customerDocumentNumber; }
            set
            {
                Check.Require(value != null, "El número del documento no puede ser null");
                customerDocumentNumber = value;
            }
        }

        public virtual User User
        {
            get { return user; }
        }

        public virtual PosBase Pos
        {
            get { return pos; }
        }

        /// <summary>
        /// Payments and tips are read from the ticket, so Cancel's balance and tip checks look at
        /// the ticket's current state.
        /// </summary>
        public virtual Payments Payments
        {
            get { return ticket.Payments; }
        }

        public virtual TipPayment[] Tips
        {
            get { return ticket.Tips; }
        }

        public virtual DateTime CreationDate
        {
            get { return creationDate; }
        }

        public virtual DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public DeliveryNote RelatedDeliveryNote { get { return relatedDeliveryNote; } }

        public virtual bool IsFrozen
        {
            get { return frozenDate.HasValue; }
        }

        public bool HasValidPayments
        {
            get { return ticket.HasValidPayments; }
        }

        public virtual DateTime? FrozenDate
        {
            get { return frozenDate; }
        }

        public virtual int SaleCenterId
        {
            get { return ticket.Location.SaleCenterId; }
        }

        public virtual BuyerCustomer Customer
        {
            get { return ticket.Customer; }
        }

        public virtual AbstractAmount Amount
        {
            get { return ticket.Amount; }
        }

        public virtual AbstractAmount AmountWithoutDiscounts
        {
            get { return ticket.AmountWithoutDiscounts; }
        }

        /// <summary>
        /// Delegates to the ticket.
        /// </summary>
        public decimal PendingAmount => ticket.PendingAmount;

        public virtual IEnumerable<TicketLine> Lines
        {
            get { return ticket.Lines; }
        }

        public virtual int TicketId
        {
            get { return ticket.Id; }
        }

        public virtual Guid TicketGlobalId
        {
            get { return ticket.GlobalId; }
        }

        public virtual TicketType TicketType
        {
            get { return ticket.TicketType; }
        }

        public virtual IEnumerable<SalesOrder> RelatedSalesOrders
        {
            get { return relatedSalesOrders.AsEnumerable(); }
        }

        public IEnumerable<Offer> Offers => ticket.Offers;

        DocumentType IHaveExternalInfo.DocumentType
        {
            get { return DocumentType.DeliveryNote; }
        }

        /// <summary>
        /// Becomes true only after SetExternalInfo receives a non-null value.
        /// </summary>
        public bool HasExternalInfo
        {
            get { return externalInfo != null; }
        }

        /// <summary>
        /// Only one assignment is allowed. Passing null leaves the field unset, so a later call can
        /// still succeed.
        /// </summary>
        public void SetExternalInfo(DocumentExternalInfo externalInfo)
        {
            Check.Require(this.externalInfo == null, "La información externa no debe estar establecida previamente");
            this.externalInfo = externalInfo;
        }

        public DocumentExternalInfo ExternalInfo
        {
            get { return externalInfo ?? DocumentExternalInfo.Null; }
        }

        public DateTime? ProcessedDate
        {
            get { return processedDate; }
        }

        /// <summary>
        /// Repeated calls keep the first date and raise no further event.
        /// </summary>
        public void Process(DateTime processedDate)
        {
            if (!this.processedDate.HasValue)
            {
                this.processedDate = processedDate;
                DomainEvents.Raise(new DeliveryNoteProcessedEvent(this));
            }
        }

        /// <summary>
        /// Does nothing and raises no event when the note is not processed.
        /// </summary>
        public void UndoProcess()
        {
            if (processedDate.HasValue)
            {
                processedDate = null;
                DomainEvents.Raise(new DeliveryNoteUnprocessedEvent(this));
            }
        }

        /// <summary>
        /// Refused on frozen notes. The delivery address is reset to the new customer's address,
        /// which drops any custom address.
        /// </summary>
        public void ChangeCustomer(BuyerCustomer customer, Maybe<PriceList> customerPriceList, PriceList saleCenterPriceList)
        {
            ThrowIfFrozen();

            ticket.SetBuyerCustomer(customer, customerPriceList, saleCenterPriceList, true, true);
            deliveryAddress = customer.Address;

            DomainEvents.Raise(new DeliveryNoteCustomerChangedEvent(this));
        }

        /// <summary>
        /// The comparison is taken before the ticket is updated: the address follows the new data
        /// only if it matched the old customer's address. This method does not check the frozen
        /// state.
        /// </summary>
        public void UpdateCustomerData(BuyerCustomer newCustomerData)
        {
            var isDeliveryAddressEqlTicketCustomerAddress =
                Equals(deliveryAddress, ticket.Customer.Address);

            ticket.UpdateCustomerData(newCustomerData);

            if (isDeliveryAddressEqlTicketCustomerAddress)
            {
                deliveryAddress = newCustomerData.Address;
            }

            DomainEvents.Raise(new DeliveryNoteCustomerDataUpdatedEvent(this));
        }

        public bool HasLoyaltyInfo => ticket.HasLoyaltyInfo;

        public void LoyaltyInfoSubmitted(string printerText)
        {
            ticket.LoyaltyInfoSubmitted(printerText);
        }

        public string LoyaltyInfoPrinterText => ticket.LoyaltyInfoPrinterText;

        public virtual SerialNumber SerialNumber
        {
            get { return serialNumber; }
        }

        public virtual Ticket Ticket
        {
            get { return ticket; }
        }

        public virtual int PrintCount
        {
            get { return printCount; }
        }

        public virtual string Notes
        {
            get { return notes; }
        }

        /// <summary>
        /// Read from the ticket's current customer, so it can change after ChangeCustomer.
        /// </summary>
        public bool ApplySurcharge { get { return ticket.Customer.ApplySurcharge; } }

        public virtual Address DeliveryAddress
        {
            get { return deliveryAddress; }
        }

        /// <summary>
        /// True when any related order has a non-empty customer document number, and false when
        /// there are no related orders.
        /// </summary>
        public bool IsInternal => relatedSalesOrders.Any(s => !string.IsNullOrEmpty(s.CustomerDocumentNumber));

        /// <summary>
        /// Counts every call. Frozen notes can still be printed.
        /// </summary>
        public virtual void Printed()
        {
            printCount++;
        }

        /// <summary>
        /// Calling this twice breaks its precondition. The ticket's payments are frozen with the
        /// same date.
        /// </summary>
        public virtual void Freeze(DateTime date)
        {
            Check.Require(!IsFrozen, "Si el albarán ya está frozen, no deberíamos haber llegado a llamar a esto");
            frozenDate = date;
            ticket.FreezePayments(date);

            DomainEvents.Raise(new DeliveryNoteFrozenEvent(this));
        }

        /// <summary>
        /// The source id is the ticket's id, not the note's, and GetMovementType also delegates to
        /// the ticket.
        /// </summary>
        int IMovementOrigin.GetSourceId()
        {
            return ticket.Id;
        }

        public MovementType GetMovementType()
        {
            return ((IMovementOrigin)Ticket).GetMovementType();
        }

        private void ThrowIfFrozen()
        {
            if (IsFrozen)
            {
                throw new FrozenDeliveryNoteException(Id);
            }
        }

        /// <summary>
        /// All payments must share one POS and the note must not be frozen. AddNewPayments then
        /// also requires that POS to be a master.
        /// </summary>
        public void AddPayments(PosBase originPos, IEnumerable<DocumentPayment> newPayments)
        {
            Check.Require(newPayments.Any(), "Al menos debe añadirse un pago");
            Check.Require(newPayments.Select(x => x.Pos).Distinct().Count() == 1, "Todos los payments deben ser de un mismo TPV");

            ThrowIfFrozen();

            AddNewPayments(newPayments);

            DomainEvents.Raise(new DeliveryNotePaymentAddedEvent(originPos, this, newPayments));
        }

        private void AddNewPayments(IEnumerable<DocumentPayment> newPayments)
        {
            Check.Require(newPayments.All(x => !x.Pos.IsSlave), "Todos los pagos siempre deben ir asociados a un maestro");
            ticket.Payments.Add(newPayments.ToArray());

            // Payments are registered with their POS only after they have been added to the
            // ticket.
            newPayments.RegisterInPos();
        }

        /// <summary>
        /// Only raises the event; no state of the note changes.
        /// </summary>
        public void Deleted()
        {
            DomainEvents.Raise(new DeliveryNoteDeletedEvent(this));
        }

        public override string ToString()
        {
            return $"Albarán/{Id}: {SerialNumber}";
        }
    }
}
