/*
 * Models a confirmed sales order that wraps a ticket and reads its payments, tips, amounts, lines
 * and offers from that ticket. Create checks and freezes the ticket, builds the order, adds the
 * initial payments, saves the order, submits it for external info and raises creation events.
 * Later calls change the delivery status, delivery person, customer or address, and raise a domain
 * event when they take effect. Freezing the order blocks new payments, customer changes and
 * serving. Reopen turns an unfrozen order back into a draft with a new ticket, then deletes the
 * order and its old ticket.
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
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Restaurant;
using DeliveryStatus = CALVILIO.POS.Common.Restaurant.DeliveryStatus;

namespace CALVILIO.POS.Domain.Ordering
{
    /// <summary>
    /// Holds no payment list of its own: Payments, PrepaidAmount and ChangeAmount all go through
    /// the ticket, so payments added to an order end up stored on its ticket.
    /// </summary>
    public class SalesOrder : Entity<SalesOrder>, ICancellationItem, IProcessableDocument, IHaveExternalInfo
    {
        private readonly Ticket ticket;
        private readonly PosBase pos;
        private readonly User user;
        /// <summary>
        /// Null means no delivery person is assigned; the DeliveryPerson property turns that into
        /// User.Null.
        /// </summary>
        private User? deliveryPerson;
        private readonly DateTime date;
        private readonly DateTime businessDay;
        private readonly DateTime? deliveryDate;
        /// <summary>
        /// IsFrozen is derived only from this field, so setting it is what freezes the order.
        /// </summary>
        private DateTime? frozenDate;
        private readonly string notes;
        private int printCount;
        private readonly SerialNumber serialNumber;
        private Address deliveryAddress;
        private bool scheduledPreparation;
        /// <summary>
        /// Null while the order is unprocessed; Process and UndoProcess switch it and raise an
        /// event only when the state really changes.
        /// </summary>
        private DateTime? processedDate;
        private DeliveryStatus deliveryStatus;
        private readonly SalesOrderType type;
        private readonly PaymentMethod preferredPaymentMethod;
        private DocumentExternalInfo? externalInfo;
        private string customerDocumentNumber;

        public static SalesOrder Create(CreateSalesOrderParams @params, Ticket ticket)
        {
            // The null checks run before ticket and params are used, and a ticket Id of 0 or below
            // is rejected, so only a ticket with an identity can be ordered.
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(ticket.Id > 0, "El ticket para hacer el pedido debe tener ID mayor que 0");

            // Create freezes the ticket further down, so this rejects a second order on the same
            // ticket; a ticket that is not in use or is empty also throws.
            if (ticket.IsFrozen) throw new FrozenTicketException(ticket.Id);
            if (!ticket.IsInUse || ticket.IsEmpty) throw new EmptyTicketException(ticket.Id);
            ticket.EnsureMinRequiredAmount();

            // The POS passed is the origin POS's master, because the constructor rejects a slave
            // POS.
            var salesOrder = new SalesOrder(@params.GetNextSerialNumber(), @params.CreationDate, @params.BusinessDay, @params.OriginPos.Master, @params.User, ticket, @params.Notes,
                @params.DeliveryDate, @params.DeliveryAddress, @params.Type, @params.PreferredPaymentMethod, @params.CustomerDocumentNumber);

            // Initial payments are built from the prepay and collected amounts at the creation
            // date and added through the private path, which skips the frozen check that
            // AddPayments applies.
            var newPayments = new PaymentsBuilder(@params.CreationDate, @params.PrepayAmount, @params.CollectedAmounts).Build();
            salesOrder.AddNewPayments(newPayments);
            salesOrder.CustomerDocumentNumber = @params.CustomerDocumentNumber;

            // SchedulePreparation requires a delivery date, so a scheduled request without one
            // fails here, after payments were added but before the ticket is frozen or the order
            // saved.
            if (@params.Scheduled) salesOrder.SchedulePreparation();

            // The ticket is frozen only after the order and its payments are set up, and before
            // the order is saved.
            ticket.Freeze(@params.BusinessDay, @params.CreationDate);
            // Saving comes before the external-info submission, so the service is given an order
            // that has already been passed to the save delegate.
            @params.SaveSalesOrder(salesOrder);
            @params.SubmitToDocumenExternalInfoService(salesOrder);

            // The created event carries the payments just added; non-Standard orders also announce
            // their initial New delivery status.
            DomainEvents.Raise(new SalesOrderCreatedEvent(@params.OriginPos, salesOrder, @params.ShouldBePrinted, newPayments.ToArray()));
            if (salesOrder.Type != SalesOrderType.Standard)
                DomainEvents.Raise(new DeliveryStatusChangedEvent(salesOrder));

            return salesOrder;
        }

        private SalesOrder() { }

        private SalesOrder(SerialNumber serialNumber, DateTime creationDate, DateTime businessDay, PosBase pos, User user, Ticket ticket, string notes, DateTime? deliveryDate,
            Address deliveryAddress, SalesOrderType type, PaymentMethod preferredPaymentMethod, string customerDocumentNumber)
        {
            // The ticket needs a customer with a non-zero Id, the POS must not be a slave, and the
            // document number may be empty but not null.
            Check.Require((ticket.Customer != null) && (ticket.Customer.Id != 0), "El ticket debe tener un cliente válido");
            Check.Require(pos != null && !pos.IsSlave, "El TPV deber ser un maestro");
            Check.Require(customerDocumentNumber != null, "El número del documento no puede ser null");

            this.pos = pos;
            this.ticket = ticket;
            this.user = user;
            this.notes = notes;
            this.deliveryDate = deliveryDate;
            this.serialNumber = serialNumber;
            this.type = type;
            this.preferredPaymentMethod = preferredPaymentMethod;
            // Every order starts with status New, zero prints, no processing date, no delivery
            // person and no external info.
            deliveryStatus = DeliveryStatus.New;
            printCount = 0;

            this.businessDay = businessDay;
            date = creationDate;
            this.deliveryAddress = deliveryAddress;
            processedDate = null;
            deliveryPerson = null;
            externalInfo = null;
            this.customerDocumentNumber = customerDocumentNumber;
        }

        /// <summary>
        /// The setter applies the same non-null rule as the constructor, so an empty string is
        /// accepted but null is not.
        /// </summary>
        public string CustomerDocumentNumber
        {
            get => customerDocumentNumber;
            set
            {
                Check.Require(value != null, "El número del documento no puede ser null");
                customerDocumentNumber = value;
            }
        }

        public virtual Ticket Ticket => ticket;

        public virtual PosBase Pos => pos;

        public virtual DateTime Date => date;

        public virtual User User => user;

        public virtual Payments Payments => ticket.Payments;

        public virtual TipPayment[] Tips => ticket.Tips;

        public virtual DateTime? FrozenDate => frozenDate;

        public virtual string Notes => notes;

        public virtual DateTime? DeliveryDate => deliveryDate;

        public virtual bool IsFrozen => frozenDate.HasValue;

        public virtual SerialNumber SerialNumber => serialNumber;

        public virtual Address DeliveryAddress => deliveryAddress;


        public virtual bool ScheduledPreparation => scheduledPreparation;


        public virtual DeliveryStatus DeliveryStatus => deliveryStatus;


        public virtual SalesOrderType Type => type;


        /// <summary>
        /// Never returns null: a missing delivery person is reported as User.Null.
        /// </summary>
        public virtual User DeliveryPerson => deliveryPerson ?? User.Null;

        DocumentType IHaveExternalInfo.DocumentType => DocumentType.SalesOrder;

        public bool HasExternalInfo => (externalInfo != null);

        /// <summary>
        /// External info can be set only once; until then ExternalInfo returns
        /// DocumentExternalInfo.Null and HasExternalInfo is false.
        /// </summary>
        public void SetExternalInfo(DocumentExternalInfo externalInfo)
        {
            Check.Require(this.externalInfo == null, "La información externa no debe estar establecida previamente");
            this.externalInfo = externalInfo;
        }

        public DocumentExternalInfo ExternalInfo => externalInfo ?? DocumentExternalInfo.Null;

        public DateTime? ProcessedDate => processedDate;

        /// <summary>
        /// A second Process call keeps the first date and raises no event, and UndoProcess on an
        /// unprocessed order does nothing, so events mark only real transitions.
        /// </summary>
        public void Process(DateTime processedDate)
        {
            if (!this.processedDate.HasValue)
            {
                this.processedDate = processedDate;
                DomainEvents.Raise(new SalesOrderProcessedEvent(this));
            }
        }

        public void UndoProcess()
        {
            if (this.processedDate.HasValue)
            {
                this.processedDate = null;
                DomainEvents.Raise(new SalesOrderUnprocessedEvent(this));
            }
        }

        public BuyerCustomer Customer => ticket.Customer;

        public virtual decimal ChangeAmount => ticket.Payments.ChangeAmount;

        public PaymentMethod PreferredPaymentMethod => preferredPaymentMethod;


        /// <summary>
        /// Only counts prints; it raises no event and has no limit.
        /// </summary>
        public virtual void Printed()
        {
            printCount++;
        }

        public DateTime BusinessDay => businessDay;

        public virtual int? PreparationNumber => ticket.PreparationNumber;

        public virtual int? TableCompanions => ticket.TableCompanions;

        public UsePriceList UsePriceList => ticket.UsePriceList;


        public virtual TicketLocation Location => ticket.Location;


        // Métodos de ICancellationItem
        IList<TicketLine> ICancellationItem.Lines => ticket.Lines;


        public bool ApplySurcharge => ticket.ApplySurcharge;

        PriceList ICancellationItem.PriceList => ticket.PriceList;

        public AbstractAmount Amount => ticket.Amount;

        int ICancellationItem.TicketId => ticket.Id;

        public int PrintCount => printCount;

        /// <summary>
        /// Net amount minus what the ticket's payments already cover, e.g. net 50 with 20 paid
        /// gives 30; overpayment makes it negative.
        /// </summary>
        public decimal PendingAmount => Ticket.Amount.Net - PrepaidAmount;

        public bool HasValidPayments => ticket.HasValidPayments;

        public decimal PrepaidAmount
        {
            get { return ticket.Payments.Amount; }
        }

        public IEnumerable<Offer> Offers => ticket.Offers;


        #region Metodos

        public void Deleted()
        {
            DomainEvents.Raise(new SalesOrderDeletedEvent(this));
        }

        public void SetDeliveryAddress(Address deliveryAddress)
        {
            this.deliveryAddress = deliveryAddress;

            DomainEvents.Raise(new SalesOrderDeliveryAddressChangedEvent(this));
        }

        /// <summary>
        /// Freezes the ticket's payments with the same date, after which AddPayments,
        /// ChangeCustomer and ServeQuantitiesAndGetPendingTicket throw FrozenSalesOrderException.
        /// </summary>
        public virtual void Freeze(DateTime date)
        {
            Check.Require(!IsFrozen, "Si el pedido ya está frozen, no deberíamos haber llegado a llamar a esto");

            frozenDate = date;
            ticket.FreezePayments(date);

            DomainEvents.Raise(new SalesOrderFrozenEvent(this));
        }

        private void ThrowIfFrozen()
        {
            if (IsFrozen)
                throw new FrozenSalesOrderException(Id);
        }

        /// <summary>
        /// All payments must come from one POS; an empty collection has zero distinct POS values
        /// and so also fails this check.
        /// </summary>
        public void AddPayments(PosBase originPos, IEnumerable<DocumentPayment> newPayments)
        {
            Check.Require(newPayments.Select(x => x.Pos).Distinct().Count() == 1, "Todos los pagos deben ser del mismo TPV");

            ThrowIfFrozen();

            AddNewPayments(newPayments);

            DomainEvents.Raise(new SalesOrderPaymentAddedEvent(originPos, this, newPayments));
        }

        /// <summary>
        /// Adds the payments to the ticket and registers them in their POS, with no frozen check
        /// and no event; callers decide on both.
        /// </summary>
        private void AddNewPayments(IEnumerable<DocumentPayment> newPayments)
        {
            ticket.Payments.Add(newPayments.ToArray());
            newPayments.RegisterInPos();
        }

        /// <summary>
        /// The delivery address is overwritten with the new customer's address, discarding any
        /// address set through SetDeliveryAddress.
        /// </summary>
        public void ChangeCustomer(BuyerCustomer customer, Maybe<PriceList> customerPriceList, PriceList saleCenterPriceList)
        {
            ThrowIfFrozen();

            ticket.SetBuyerCustomer(customer, customerPriceList, saleCenterPriceList, true, true);
            deliveryAddress = customer.Address;

            DomainEvents.Raise(new SalesOrderCustomerChangedEvent(this));
        }

        /// <summary>
        /// The delivery date is a precondition, so unscheduled orders without one cannot be
        /// scheduled; neither scheduling method raises an event.
        /// </summary>
        public void SchedulePreparation()
        {
            Check.Require(deliveryDate.HasValue, "Si se va a programar un pedido hay que establecer primero la fecha de entrega.");
            scheduledPreparation = true;
        }

        public void RemoveScheduledPreparation()
        {
            scheduledPreparation = false;
        }

        public override string ToString()
        {
            return $"Pedido/{Id}: {SerialNumber}";
        }

        /// <summary>
        /// Standard orders cannot change status, and TakeAway orders cannot move to Delivering; a
        /// transition that CanNavigateTo refuses is skipped silently, with no event.
        /// </summary>
        public void SetStatus(DeliveryStatus newStatus)
        {
            Check.Require(Type != SalesOrderType.Standard, "No se puede cambiar DeliveryStatus de un pedido Standard");
            Check.Require(Type != SalesOrderType.TakeAway || newStatus != DeliveryStatus.Delivering, "No se puede estar en reparto en un pedido para recoger");

            if (deliveryStatus.CanNavigateTo(newStatus))
            {
                deliveryStatus = newStatus;
                DomainEvents.Raise(new DeliveryStatusChangedEvent(this));
            }
        }

        /// <summary>
        /// Null or User.Null clears the assignment, and User.Null is stored as null so both clear
        /// the same way; the event fires only when the stored person actually changes, and it
        /// carries the old value, which may be null.
        /// </summary>
        public void ChangeDeliveryPerson(User person)
        {
            Check.Require(person == null || Equals(person, User.Null) || person.IsDeliveryPerson, "No se puede asignar un usuario que no sea repartidor");
            Check.Require(Type == SalesOrderType.Delivery, "No se puede asignar un repartidor a un pedido que no es de Delivery");

            if (deliveryStatus.CanChangeDeliveryPerson())
            {
                var oldDeliveryPerson = deliveryPerson;
                deliveryPerson = Equals(person, User.Null) ? null : person;
                if (!Equals(oldDeliveryPerson, deliveryPerson))
                {
                    DomainEvents.Raise(new SalesOrderDeliveryPersonChangedEvent(this, oldDeliveryPerson, deliveryPerson));
                }
            }
        }

        /// <summary>
        /// True for Delivery and TakeAway orders.
        /// </summary>
        public bool IsTakeOut()
        {
            return Type.IsTakeOut();
        }

        /// <summary>
        /// Serves the requested quantities on this order's ticket and appends each served line to
        /// an open clone whose payments are cleared, returning that clone or Empty when it ends up
        /// with no content.
        /// </summary>
        public Maybe<Ticket> ServeQuantitiesAndGetPendingTicket(IEnumerable<SaleOrderDeliveredQuantity> quantityParams)
        {
            ThrowIfFrozen();
            var pendingSalesOrderTicket = Ticket.CloneAsOpen(false, true, false);
            pendingSalesOrderTicket.ClearAllPayments();

            quantityParams.GroupBy(x => (x.SaleOrderId, x.SaleOrderLineId))
                .Select(x => new SaleOrderDeliveredQuantity(x.Key.Item1, x.Key.Item2,
                    x.Sum(q => q.Quantity), null))
                .Each(quantityParam =>
                {
                    Ticket.ServeInternalLine(this, quantityParam.SaleOrderLineId, quantityParam.Quantity)
                        .Apply(line =>
                        {
                            pendingSalesOrderTicket.AddLine(line.UserId, line.WarehouseId, line.Product, line.Addins.ToArray(), line.Quantity, line.Owner, string.Empty, true,
                                line.ConsumedCouponCode, line.RemovedIngredients, line.SeatNumber);
                        });
                });

            // An empty clone is reported as Maybe.Empty rather than as a ticket with nothing in
            // it.
            return pendingSalesOrderTicket.IsEmpty ? Maybe<Ticket>.Empty : pendingSalesOrderTicket;
        }

        /// <summary>
        /// Builds the draft first, while the order and its ticket still exist, and only then
        /// deletes them; the caller gets the draft's new ticket back.
        /// </summary>
        public static Ticket Reopen(ReopenSalesOrderParams @params, SalesOrder orderToReopen)
        {
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");

            if (orderToReopen.IsFrozen) throw new FrozenSalesOrderException(orderToReopen.Id);

            var newSalesOrderDraft = SalesOrderDraft.Create(
                new CreateSalesOrderDraftParams(orderToReopen, @params.CreateNewTicket, @params.SaveDraft));

            // The external-info deletion is submitted and the reopened event is raised before the
            // order is deleted, so both still see the full order.
            @params.SubmitDeletionToDocumenExternalInfoService(orderToReopen);

            DomainEvents.Raise(new SalesOrderReopenedEvent(orderToReopen, newSalesOrderDraft));

            // Card transactions are removed and the order deleted before its ticket is marked
            // deleted and removed.
            orderToReopen.Ticket.RemoveCardTransactions();
            @params.DeleteOrder(orderToReopen);
            orderToReopen.Ticket.Deleted();
            @params.DeleteTicket(orderToReopen.Ticket);

            return newSalesOrderDraft.Ticket;
        }

        #endregion Metodos
    }
}
