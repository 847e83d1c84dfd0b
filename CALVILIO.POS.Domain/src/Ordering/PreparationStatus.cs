/*
 * Models one line's preparation lifecycle as a set of timestamps: ordered, cooking started,
 * cooking finished, requested, served, served-accepted, cancelled and cancellation-accepted, plus
 * printed and uploaded flags. The timestamps are readonly, so every transition (Start, Finish,
 * Request, Serve, AcceptServed, Cancel, AcceptCancellation, Undo) checks the current fields and
 * returns a new instance built through the private constructor. Most transitions first require an
 * order date and no cancellation, and throw a DomainException with a localized message when a step
 * is not allowed. A nested null object turns several transitions into no-ops that return itself.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Ordering
{
    public class PreparationStatus
    {
        //Order Date é à data em que é posto o pedido.
        private readonly DateTime? orderedAt;
        //Start date é a data em que a preparação passou a estado de preparação
        private readonly DateTime? cookingStartedAt;
        //Finished date é a data em que a preparação passou a estado de preparado
        private readonly DateTime? cookingFinishedAt;
        //Request date é a data em que o cliente solicitou o serviço
        private readonly DateTime? requestedAt;
        //Served date é a data em que a preparação passou a estado de servido
        private readonly DateTime? servedAt;
        //Service accepted é a data em que uma preparção servida para a a estado de aceita
        private readonly DateTime? servedAcceptedAt;
        //Cancelled date é a data em que a preparação foi cancelada
        private readonly DateTime? cancelledAt;
        //Cancellation accepted date é a data em que uma preparação cancelada passou a estado de aceite
        private readonly DateTime? cancellationAcceptedAt;

        /// <summary>
        /// Unlike the dates, these two flags are mutable. Printed() changes them in place. Clone()
        /// is the only shown path that copies hasBeenUploaded into a new instance; every other
        /// construction starts it at false.
        /// </summary>
        private bool hasBeenPrinted;
        private bool hasBeenUploaded;
        
        /// <summary>
        /// Leaves every date null and both flags false. NullPreparationStatus uses it, so that
        /// object has no order date.
        /// </summary>
        protected PreparationStatus()
        {
            orderedAt = null;
            cookingStartedAt = null;
            cookingFinishedAt = null;
            requestedAt = null;
            servedAt = null;
            cancellationAcceptedAt = null;
            hasBeenPrinted = false;
            hasBeenUploaded = false;
            servedAcceptedAt = null;
        }

        /// <summary>
        /// Each transition funnels through this constructor, so the printed rule below is checked
        /// on every new state.
        /// </summary>
        private PreparationStatus(DateTime? orderedAt, 
                                  DateTime? cookingStartedAt,  
                                  DateTime? cookingFinishedAt, 
                                  DateTime? requestedAt,
                                  DateTime? servedAt,
                                  DateTime? cancelledAt,
                                  DateTime? cancellationAcceptedAt,
                                  DateTime? servedAcceptedAt,
                                  bool hasBeenPrinted)
        {
            // A line may be marked printed only when it is finished or served. For example,
            // printed = true with both cookingFinishedAt and servedAt null fails this check.
            Check.Require(!hasBeenPrinted || cookingFinishedAt.HasValue || servedAt.HasValue,
                 "Una línea no puede estar marcada como impresa si no se ha terminado de preparar o no se ha servido");

            this.orderedAt = orderedAt;
            this.cookingStartedAt = cookingStartedAt;
            this.cookingFinishedAt = cookingFinishedAt;
            this.requestedAt = requestedAt;
            this.servedAt = servedAt;
            this.cancelledAt = cancelledAt;
            this.cancellationAcceptedAt = cancellationAcceptedAt;
            this.hasBeenPrinted = hasBeenPrinted;
            this.servedAcceptedAt = servedAcceptedAt;
        }

        public DateTime? OrderedAt
        {
            get { return orderedAt; }
        }

        public DateTime? CookingStartedAt
        {
            get { return cookingStartedAt; }
        }

        public DateTime? CookingFinishedAt
        {
            get { return cookingFinishedAt; }
        }

        public DateTime? RequestedAt
        {
            get { return requestedAt; }
        }

        public DateTime? ServedAt
        {
            get { return servedAt; }
        }

        public DateTime? ServedAcceptedAt
        {
            get { return servedAcceptedAt; }
        }

        public DateTime? CancelledAt
        {
            get { return cancelledAt; }
        }

        public DateTime? CancellationAcceptedAt
        {
            get { return cancellationAcceptedAt; }
        }

        /// <summary>
        /// Returns the date of the most advanced step reached, checked in a fixed order. For
        /// example, ordered at 10:00 and started at 10:05 with nothing later gives 10:05.
        /// RequestedAt and CancellationAcceptedAt never take part.
        /// </summary>
        public DateTime? UpdatedAt
        {
            get { return CancelledAt ?? ServedAcceptedAt ?? ServedAt ?? CookingFinishedAt ?? CookingStartedAt ?? OrderedAt; }
        }

        public bool HasBeenRequested
        {
            get { return RequestedAt.HasValue; }
        }

        public bool HasBeenUploaded
        {
            get { return hasBeenUploaded; }
        }

        public bool HasBeenPrinted
        {
            get { return hasBeenPrinted; }
        }

        /// <summary>
        /// Works in place and only the first time. It sets printed and clears the uploaded flag.
        /// Later calls change nothing.
        /// </summary>
        public void Printed()
        {
            if (!hasBeenPrinted)
            {
                hasBeenPrinted = true;
                hasBeenUploaded = false;
            }
        }

        /// <summary>
        /// True only for a finished or served line that is not printed yet. This matches the
        /// constructor's printed rule.
        /// </summary>
        public bool CanBePrinted()
        {
            return (CookingFinishedAt.HasValue || ServedAt.HasValue) && !hasBeenPrinted;
        }

        /// <summary>
        /// Starts the lifecycle with only the order date set, so the order-date check in later
        /// transitions passes.
        /// </summary>
        public static PreparationStatus Create(DateTime date)
        {
            return new PreparationStatus(date, null, null, null, null, null, null, null, hasBeenPrinted: false);
        }

        /// <summary>
        /// Cooking can start only once, and never after the line is finished or served. The new
        /// state keeps the request date and printed flag, and clears the served and cancellation
        /// dates.
        /// </summary>
        public virtual PreparationStatus Start(DateTime date)
        {
            AssertIsOrdered();
            AssertIsNotCancelled();
            if (cookingStartedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_START_STARTED_PREPARATION));
            }

            if (cookingFinishedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_START_FINISHED_PREPARATION));
            }

            if (servedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_START_SERVED_PREPARATION));
            }

            return new PreparationStatus(orderedAt, date, cookingFinishedAt, requestedAt,
                servedAt: null, cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Does not require that cooking has started, so a line can go from ordered straight to
        /// finished. The start date is carried over as it is, null or not.
        /// </summary>
        public virtual PreparationStatus Finish(DateTime date)
        {
            AssertIsOrdered();
            AssertIsNotCancelled();
            if (cookingFinishedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_FINISH_FINISHED_PREPARATION));
            }

            if (servedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_FINISH_SERVED_PREPARATION));
            }
            return new PreparationStatus(orderedAt, cookingStartedAt, date, requestedAt, 
                servedAt: null, cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Idempotent: a second request keeps the first date and returns this same instance instead
        /// of a copy.
        /// </summary>
        public virtual PreparationStatus Request(DateTime date)
        {
            AssertIsOrdered();
            AssertIsNotCancelled();
            if (requestedAt.HasValue)
            {
                return this;
            }

            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, date, servedAt, 
                cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Does not require cooking to have started or finished. Only a second serve is rejected.
        /// </summary>
        public virtual PreparationStatus Serve(DateTime date)
        {
            AssertIsOrdered();
            AssertIsNotCancelled();
            if (servedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SERVE_SERVED_PREPARATION));
            }

            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, requestedAt, date, 
                cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Needs a served line. The acceptance date is stored, and the other dates and printed flag
        /// are kept.
        /// </summary>
        public virtual PreparationStatus AcceptServed(DateTime date)
        {
            AssertIsOrdered();
            AssertIsNotCancelled();
            if (!servedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ACCEPT_SERVED_ACCEPTED_PREPARATION_OF_NOT_CANCELLED_PREPARATION));
            }

            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, requestedAt, servedAt, 
                cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: date, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Checks only the order date, so a served or already cancelled line can be cancelled
        /// again. The new date replaces any earlier one, and any accepted-cancellation or
        /// served-accepted date is cleared.
        /// </summary>
        public virtual PreparationStatus Cancel(DateTime date)
        {
            AssertIsOrdered();
            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, requestedAt, servedAt, date, cancellationAcceptedAt: null, 
                servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Needs a cancelled line but does not check the order date. It keeps the cancellation date
        /// and records when it was accepted.
        /// </summary>
        public virtual PreparationStatus AcceptCancellation(DateTime date)
        {
            if (!cancelledAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ACCEPT_CANCELLATION_OF_NOT_CANCELLED_PREPARATION));
            }

            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, requestedAt, servedAt, cancelledAt, date, 
                servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// Copies every field. The object initializer also carries the uploaded flag, which the
        /// constructor would otherwise leave false.
        /// </summary>
        public virtual PreparationStatus Clone()
        {
            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, requestedAt, servedAt, cancelledAt, cancellationAcceptedAt,
                servedAcceptedAt, hasBeenPrinted) { hasBeenUploaded = hasBeenUploaded};
        }

        /// <summary>
        /// Steps back one stage from the most advanced one: served, then finished, then cooking. A
        /// line with only an order date still returns a new instance with the same dates.
        /// </summary>
        public virtual PreparationStatus Undo()
        {
            AssertIsOrdered();
            AssertIsNotCancelled();
            if (servedAt.HasValue)
            {
                return UndoServed();
            }

            if (cookingFinishedAt.HasValue)
            {
                return UndoReadyToServe();
            }

            return UndoCooking();
        }

        private void AssertIsOrdered()
        {
            if (!orderedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
        }

        private void AssertIsNotCancelled()
        {
            if (cancelledAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_CANCELLED));
            }
        }

        /// <summary>
        /// A served line that was never finished goes through UndoReadyToServe, which passes
        /// straight on to UndoCooking. That clears served, started and printed all at once.
        /// </summary>
        private PreparationStatus UndoServed()
        {
            AssertIsNotCancelled();
            if (!cookingFinishedAt.HasValue)
            {
                return UndoReadyToServe();
            }

            // Removes only the served date. The printed flag stays, which the constructor allows
            // because the finished date remains.
            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt, requestedAt, 
                servedAt: null, cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: hasBeenPrinted);
        }

        /// <summary>
        /// The finished date is dropped here, so printed must be reset to false. Otherwise the
        /// constructor's rule would throw whenever served is also null.
        /// </summary>
        private PreparationStatus UndoReadyToServe()
        {
            AssertIsNotCancelled();
            if (!cookingFinishedAt.HasValue)
            {
                return UndoCooking();
            }

            return new PreparationStatus(orderedAt, cookingStartedAt, cookingFinishedAt: null, requestedAt: requestedAt, 
                servedAt: null, cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: false);
        }

        /// <summary>
        /// Returns the line to ordered, keeping only the order and request dates. Printed must
        /// again be false to satisfy the constructor.
        /// </summary>
        private PreparationStatus UndoCooking()
        {
            AssertIsNotCancelled();
            return new PreparationStatus(orderedAt, cookingStartedAt: null, cookingFinishedAt: null, requestedAt: requestedAt, 
                servedAt: null, cancelledAt: null, cancellationAcceptedAt: null, servedAcceptedAt: null, hasBeenPrinted: false);
        }
        
        /// <summary>
        /// Compares the fields listed here field by field. GetHashCode below combines the same
        /// fields, so equal instances hash alike.
        /// </summary>
        protected bool Equals(PreparationStatus other)
        {
            return orderedAt == other.orderedAt && cookingStartedAt == other.cookingStartedAt && cookingFinishedAt == other.cookingFinishedAt && requestedAt == other.requestedAt && servedAt == other.servedAt && cancelledAt == other.cancelledAt && hasBeenPrinted == other.hasBeenPrinted && hasBeenUploaded == other.hasBeenUploaded;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a NullPreparationStatus never equals a
            // plain PreparationStatus.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((PreparationStatus) obj);
        }

        public override int GetHashCode()
        {
            // The unchecked block lets the multiply-and-xor chain wrap on overflow instead of
            // throwing.
            unchecked
            {
                var hashCode = orderedAt.GetHashCode();
                hashCode = (hashCode*397) ^ cookingStartedAt.GetHashCode();
                hashCode = (hashCode*397) ^ cookingFinishedAt.GetHashCode();
                hashCode = (hashCode*397) ^ requestedAt.GetHashCode();
                hashCode = (hashCode*397) ^ servedAt.GetHashCode();
                hashCode = (hashCode*397) ^ cancelledAt.GetHashCode();
                hashCode = (hashCode*397) ^ hasBeenPrinted.GetHashCode();
                hashCode = (hashCode*397) ^ hasBeenUploaded.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// A shared null object whose dates are all null, built with the protected constructor.
        /// </summary>
        public static NullPreparationStatus Null = new NullPreparationStatus();
        /// <summary>
        /// Start, Finish, Request, Serve, Clone and Undo return this same object. Cancel,
        /// AcceptServed and AcceptCancellation are not overridden, so they run the base checks on
        /// its null dates.
        /// </summary>
        public class NullPreparationStatus : PreparationStatus
        {
            public override PreparationStatus Start(DateTime date)
            {
                return this;
            }

            public override PreparationStatus Finish(DateTime date)
            {
                return this;
            }

            public override PreparationStatus Request(DateTime date)
            {
                return this;
            }

            public override PreparationStatus Serve(DateTime date)
            {
                return this;
            }

            public override PreparationStatus Clone()
            {
                return this;
            }

            public override PreparationStatus Undo()
            {
                return this;
            }

        }
    }
}
