/*
 * Builds a cancellation document for either a ticket or a sales order through two static
 * factories, each of which rejects items with a nonzero payment balance, nonzero tips or a frozen
 * state before doing anything. Each factory constructs the Cancellation while the item is still
 * unfrozen, then freezes the item, saves the cancellation through the delegate held by
 * CreateCancellationParams, and only then cancels the underlying ticket. The resulting object is
 * read-only: who cancelled, on which master POS, on which business day and with what reason. The
 * nested CancellationItem wraps the cancelled item and forwards every ICancellationItem member to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    /// <summary>
    /// All fields are readonly and are set once in the private constructor, so a cancellation never
    /// changes after creation.
    /// </summary>
    public class Cancellation : Entity<Cancellation>
    {
        private readonly string reason;
        private readonly DateTime creationDate;
        private readonly User user;
        private readonly PosBase pos;
        private readonly CancellationItem item;
        private readonly DateTime businessDay;

        public static Cancellation Create(CreateCancellationParams @params, Ticket ticket)
        {
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(ticket.Id > 0, "El ticket para cancelar debe tener ID mayor que 0");

            // The balance must be exactly zero. Any nonzero amount throws, whether positive or
            // negative.
            if (ticket.Payments.Amount != decimal.Zero)
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_TICKET_WITH_BALANCE_OTHER_THAN_ZERO));
            // Tips are summed across all tip entries, so entries of +2 and -2 cancel out and pass
            // this check.
            if (ticket.Tips.Sum(x => x.Amount) != decimal.Zero)
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_TICKET_WITH_TIPS));
            if (ticket.IsFrozen)
                throw new FrozenTicketException(ticket.Id);
            // A ticket is rejected as empty only when it is also not in use. Lines that were
            // already cancelled still count, so a ticket whose lines were all cancelled passes.
            if (!ticket.IsInUse && ticket.LinesIncludingCancelled.Count == 0)
                throw new EmptyTicketException(ticket.Id);

            // The cancellation must be built before Freeze runs, because the constructor requires
            // an unfrozen item. The master of the origin POS is passed because the constructor
            // rejects slave POS.
            var cancellation = new Cancellation(ticket, @params.OriginPos.Master, @params.User, @params.BusinessDay, @params.CreationDate, @params.Reason);            
            ticket.Freeze(@params.BusinessDay, @params.CreationDate);
            ticket.FreezePayments(@params.CreationDate);
            // Saving happens after freezing but before the ticket is cancelled. If the save
            // delegate throws, the ticket is left frozen but not cancelled.
            @params.SaveCancellation(cancellation);
            // CancellationSource.Ticket marks this path; the sales order path passes
            // CancellationSource.SalesOrder instead.
            ticket.Cancel(@params.OriginPos, @params.User, CancellationSource.Ticket, @params.Reason);            

            return cancellation;
        }

        /// <summary>
        /// Applies the same balance, tip and frozen checks as the ticket factory, but has no
        /// empty-item check and adds a trainee restriction.
        /// </summary>
        public static Cancellation Create(CreateCancellationParams @params, SalesOrder order)
        {
            Check.Require(order != null, "El pedido no puede ser nulo");
            Check.Require(@params != null, "Los parámetros no pueden ser nulos");
            Check.Require(order.Id > 0, "El pedido para cancelar debe tener ID mayor que 0");

            if (order.Payments.Amount != decimal.Zero)
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_SALES_ORDER_WITH_BALANCE_OTHER_THAN_ZERO));
            if (order.Tips.Sum(x => x.Amount) != decimal.Zero)
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_SALES_ORDER_WITH_TIPS));
            if (order.IsFrozen)
                throw new FrozenSalesOrderException(order.Id);
            // Trainee users may only cancel orders that belong to their own master POS. Other users may
            // cancel orders from any POS.
            if (@params.User.IsTrainee && !object.Equals(order.Pos, @params.OriginPos.Master))
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_SALES_ORDER_FOR_TRAINING_FROM_OTHER_POS));

            // The cancellation is built before order.Freeze for the same reason as in the ticket
            // factory.
            var cancellation = new Cancellation(order, @params.OriginPos.Master, @params.User, @params.BusinessDay, @params.CreationDate, @params.Reason);            
            // The scheduled preparation is removed before the order is frozen.
            order.RemoveScheduledPreparation();
            order.Freeze(@params.CreationDate);
            @params.SaveCancellation(cancellation);
            // Cancellation is applied to the order's ticket, not to the order object itself.
            order.Ticket.Cancel(@params.OriginPos, @params.User, CancellationSource.SalesOrder, @params.Reason);
            // The external submission and the domain event run only after the cancellation has
            // been saved and the ticket cancelled. A failure in either leaves the cancellation
            // already persisted.
            @params.SubmitSalesOrderToDocumentExternalInfoService(order);
            Events.DomainEvents.Raise(new Events.SalesOrderCancelledEvent(@params.OriginPos, @params.User, @params.Reason, order));            
                          
            return cancellation;
        }

        private Cancellation()
        {
        }

        /// <summary>
        /// The reason must be non-null but may be empty. The pos must be non-null and not a slave.
        /// </summary>
        private Cancellation(ICancellationItem item, PosBase pos, User user, DateTime businessDay, DateTime creationDate, string reason)
        {
            Check.Require(!item.IsFrozen, "No se puede cancelar tickets ya congelados");
            Check.Require(pos != null && !pos.IsSlave, "Las cancelaciones las imputamos al master");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(reason != null, "La razón no puede ser nula");

            // The item is stored wrapped, so Item always returns a CancellationItem rather than
            // the ticket or order passed in.
            this.item = new CancellationItem(item);
            this.pos = pos;
            this.user = user;
            this.creationDate = creationDate;
            this.reason = reason;
            this.businessDay = businessDay;
        }

        public string Reason
        {
            get { return reason; }
        }

        public DateTime CreationDate
        {
            get { return creationDate; }
        }

        public User User
        {
            get { return user; }
        }

        public PosBase Pos
        {
            get { return pos; }
        }

        public ICancellationItem Item
        {
            get { return item; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        /// <summary>
        /// Every property reads through to the wrapped item on each call, so it reflects the item's
        /// current state rather than a snapshot taken at cancellation time.
        /// </summary>
        public class CancellationItem : ICancellationItem
        {
            private readonly ICancellationItem item;

            private CancellationItem()
            {
            }

            public CancellationItem(ICancellationItem item)
            {
                this.item = item;
            }

            public int Id
            {
                get { return item.Id; }
            }

            public int TicketId
            {
                get { return item.TicketId; }
            }

            public bool IsFrozen
            {
                get { return item.IsFrozen; }
            }

            public IList<TicketLine> Lines
            {
                get { return item.Lines; }
            }

            public bool ApplySurcharge
            {
                get { return item.ApplySurcharge; }
            }

            public PriceList PriceList
            {
                get { return item.PriceList; }
            }

            public BuyerCustomer Customer
            {
                get { return item.Customer; }
            }

            public AbstractAmount Amount
            {
                get { return item.Amount; }
            }

            public DateTime BusinessDay
            {
                get { return item.BusinessDay; }
            }

            public int? PreparationNumber { get { return item.PreparationNumber; } }

            public TicketLocation Location { get { return item.Location; } }

            public int? TableCompanions { get { return item.TableCompanions; } }

            public Common.Ordering.UsePriceList UsePriceList { get { return item.UsePriceList; } }

            /// <summary>
            /// Two wrappers are equal when their wrapped items are equal under object.Equals. This
            /// matches GetHashCode, which delegates to the wrapped item.
            /// </summary>
            public override bool Equals(object obj)
            {
                var cancellationItem = obj as CancellationItem;
                return cancellationItem != null && Equals(cancellationItem.item, item);
            }

            public override int GetHashCode()
            {
                return item.GetHashCode();
            }
        }

        /// <summary>
        /// Id comes from the Entity base class.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Cancelación/{0}", Id);
        }
    }
}
