/*
 * Represents a pre-issued coupon identified by a code, tracking the line that created it, the line
 * that consumed it, whether it was refunded and when it may be used. The factory methods pick one
 * of three validity shapes: none, a last valid day, or a from/to period. The private constructor
 * makes these shapes mutually exclusive. Consume checks state and date validity through a strategy
 * chosen from those fields. Consume, UnConsume, Refund and UnRefund each raise a
 * CouponUpdatedEvent.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Coupons
{
    /// <summary>
    /// Cupón pre-emitido
    /// </summary>
    public class Coupon : Entity<Coupon>
    {
        /// <summary>
        /// Codes are eight characters drawn from the 36 uppercase letters and digits in CHARS,
        /// giving 36^8 possible codes.
        /// </summary>
        private const int CODE_LENGTH = 8;
        private const string CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        private readonly string code;
        private readonly DateTime creationTime;
        private readonly CouponSettings settings;
        private readonly Guid sourceLineId;
        private readonly DateTime? lastValidDate;
        private readonly DateTime? validFrom;
        private readonly DateTime? validTo;
        private bool isRefunded;
        private Guid? targetLineId;

        /// <summary>
        /// Sets the mutable state to an unconsumed, unrefunded coupon with no last valid date. The
        /// private constructor chains to it before assigning the remaining fields.
        /// </summary>
        internal Coupon() //Constructor para NHibernate 
        {
            targetLineId = null;
            lastValidDate = null;
            isRefunded = false;
        }

        private Coupon(CouponSettings settings, string code, DateTime creationTime, Guid sourceLineId, DateTime? lastValidDate, DateTime? validFrom, DateTime? validTo) : this()
        {
            Check.Require(settings != null, "La configuración no puede ser nula");
            Check.Require(!string.IsNullOrEmpty(code), "El código no puede ser nulo o vacío");

            // Only one of three date shapes is accepted: lastValidDate alone, both validFrom and
            // validTo without lastValidDate, or nothing at all. For instance, validFrom alone, or
            // lastValidDate together with a period, fails the requirement below.
            var useLastValidDate = lastValidDate != null && validFrom == null && validTo == null;
            var usePeriod = lastValidDate == null && validFrom != null && validTo != null;
            var useIndefinite = lastValidDate == null && validFrom == null && validTo == null;

            Check.Require(useLastValidDate || usePeriod || useIndefinite, 
                          "La configuración de fechas de validez es incorrecta. O bien no hay ninguna limitación, o bien está definida únicamente " + 
                          "el último día de validez, o bien se definen las fechas y horas de inicio y fin de validez.");

            this.creationTime = creationTime;
            this.code = code;
            this.sourceLineId = sourceLineId;
            this.settings = settings;
            this.lastValidDate = lastValidDate;
            this.validFrom = validFrom;
            this.validTo = validTo;
        }

        public static Coupon CreateFor(CouponSettings settings, Guid sourceLineId)
        {
            // Draws CODE_LENGTH random indexes in [0, CHARS.Length) and maps each to a character
            // of CHARS. The coupon gets the current time truncated to seconds and a last valid
            // date derived from the settings, with no period.
            var code = new String(Enumerable.Repeat(0, CODE_LENGTH).Select(x => random.Next(0, CHARS.Length)).Select(x => CHARS[x]).ToArray());
            return new Coupon(settings, code, SystemTime.NowTruncToSeconds(), sourceLineId, GetLastValidDate(settings), null, null);
        }

        /// <summary>
        /// The unassigned factories use Guid.Empty as the source line and take the code and
        /// creation time from the caller instead of generating them.
        /// </summary>
        public static Coupon CreateUnassignedValidAlways(CouponSettings settings, string code, DateTime creationTime)
        {
            return new Coupon(settings, code, creationTime, Guid.Empty, null, null, null);
        }

        public static Coupon CreateUnassignedValidUntilDate(CouponSettings settings, string code, DateTime creationTime, DateTime lastValidDate)
        {
            return new Coupon(settings, code, creationTime, Guid.Empty, lastValidDate, null, null);
        }

        public static Coupon CreateUnassignedValidInDateRange(CouponSettings settings, string code, DateTime creationTime, DateTime validFrom, DateTime validTo)
        {
            return new Coupon(settings, code, creationTime, Guid.Empty, null, validFrom, validTo);
        }

        /// <summary>
        /// Builds a new coupon carrying the same settings, code, source line, dates and refund
        /// flag, but targeting newTargetLine. The constructor runs inside a SystemTime.Custom scope
        /// returning the old CreationTime, so NowTruncToSeconds yields that time and the copy keeps
        /// its creation moment.
        /// </summary>
        public static Coupon Reasing(Coupon coupon, Guid newTargetLine)
        {
            using (SystemTime.Custom(() => coupon.CreationTime))
            {
                return new Coupon(coupon.Settings, coupon.Code, SystemTime.NowTruncToSeconds(), coupon.SourceLineId, coupon.LastValidDate, coupon.ValidFrom, coupon.ValidTo)
                       {
                           isRefunded = coupon.isRefunded,
                           targetLineId = newTargetLine
                       };
            }
        }

        private static DateTime? GetLastValidDate(CouponSettings settings)
        {
            // The day of issue counts as the first valid day. A DurationInDays of 1 gives today
            // and 3 gives today plus two days, while null gives no last valid date.
            return settings.DurationInDays == null ? (DateTime?) null : SystemTime.Today().AddDays(settings.DurationInDays.Value - 1);
        }

        public virtual string Code
        {
            get { return code; }
        }

        public virtual Guid SourceLineId
        {
            get { return sourceLineId; }
        }

        public virtual Guid? TargetLineId
        {
            get { return targetLineId; }
        }

        public virtual DateTime CreationTime
        {
            get { return creationTime; }
        }

        public virtual bool IsValid(DateTime businessDay, out string reason)
        {
            return GetValidationStrategy(this).IsValid(businessDay, out reason);
        }

        public virtual DateTime? LastValidDate
        {
            get { return lastValidDate; }
        }

        public virtual DateTime? ValidFrom
        {
            get { return validFrom; }
        }

        public virtual DateTime? ValidTo
        {
            get { return validTo; }
        }

        public virtual CouponSettings Settings
        {
            get { return settings; }
        }

        public virtual bool IsConsumed
        {
            get { return targetLineId != null; }
        }

        /// <summary>
        /// The checks run in a fixed order. Re-consuming on the same line is a silent no-op, and a
        /// coupon already used on another line throws. Date validity is checked next and the refund
        /// flag last, so an expired refunded coupon reports expiry rather than refund. The target
        /// line is recorded and the event raised only when all checks pass.
        /// </summary>
        public virtual void Consume(Guid lineId, DateTime businessDay)
        {
            string reason;
            if (targetLineId == lineId)
            {
                return; //Ya estaba consumido en esta misma línea
            }
            if (IsConsumed)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_COUPON_IS_CONSUMED, Code));
            }
            if (!IsValid(businessDay, out reason))
            {
                throw new DomainException(reason);
            }
            if (IsRefunded)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_COUPON_IS_REFUNDED, Code));
            }
            targetLineId = lineId;
            DomainEvents.Raise(new CouponUpdatedEvent(this));
        }

        /// <summary>
        /// Clears the target line without any check, and the event is raised even if the coupon was
        /// not consumed.
        /// </summary>
        public virtual void UnConsume()
        {
            targetLineId = null;
            DomainEvents.Raise(new CouponUpdatedEvent(this));
        }

        /// <summary>
        /// Refund and UnRefund only flip the flag and raise the event. They leave the target line
        /// alone, so a consumed coupon stays consumed when refunded.
        /// </summary>
        public virtual void Refund()
        {
            isRefunded = true;
            DomainEvents.Raise(new CouponUpdatedEvent(this));
        }

        public virtual void UnRefund()
        {
            isRefunded = false;
            DomainEvents.Raise(new CouponUpdatedEvent(this));
        }

        public virtual bool IsRefunded
        {
            get { return isRefunded; }
        }

        public override string ToString()
        {
            return $"Entrada/{Id}: {Code}";
        }

        // Validation strategy
        private interface IDateValidationStrategy
        {
            bool IsValid(DateTime businessDay, out string errorMessage);
        }

        /// <summary>
        /// Chooses by the fields set at construction. No dates means no limit, a last valid date
        /// means comparison with the business day, and otherwise the from/to period applies, which
        /// the constructor guarantees has both ends.
        /// </summary>
        private static IDateValidationStrategy GetValidationStrategy(Coupon coupon)
        {
            if (coupon.lastValidDate == null && coupon.validFrom == null && coupon.validTo == null)
            {
                return new NullValidation();
            }

            if (coupon.lastValidDate != null)
            {
                return new ValidateByBusinessDay(coupon);
            }

            return new ValidateByDateRange(coupon);
        }

        private class NullValidation : IDateValidationStrategy
        {
            #region IDateValidationStrategy Members

            public bool IsValid(DateTime businessDay, out string errorMessage)
            {
                errorMessage = string.Empty;
                return true;
            }

            #endregion
        }

        private class ValidateByDateRange : IDateValidationStrategy
        {
            private readonly Coupon coupon;

            public ValidateByDateRange(Coupon coupon)
            {
                this.coupon = coupon;
            }

            #region IDateValidationStrategy Members

            /// <summary>
            /// Compares the current system time, truncated to seconds, against the period. The
            /// businessDay argument is not used, so periods follow the clock rather than the
            /// business day.
            /// </summary>
            public bool IsValid(DateTime businessDay, out string errorMessage)
            {
                errorMessage = string.Empty;
                if (SystemTime.NowTruncToSeconds().IsBetween(coupon.ValidFrom.Value, coupon.ValidTo.Value) == false)
                {
                    errorMessage = Localize.Text(Res.Msg.MSG_COUPON_IS_NOT_IN_VALID_RANGE, coupon.Code, coupon.ValidFrom, coupon.ValidTo);
                    return false;
                }
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Estrategia de validación de fecha comparando con la fecha de negocio actual. 
        /// </summary>
        public class ValidateByBusinessDay : IDateValidationStrategy
        {
            private readonly Coupon coupon;

            public ValidateByBusinessDay(Coupon coupon)
            {
                this.coupon = coupon;
            }

            #region IDateValidationStrategy Members

            /// <summary>
            /// A coupon stays valid through its whole last day. With LastValidDate on the 10th, it
            /// passes for business day the 10th and fails from the 11th with the expired message.
            /// </summary>
            public bool IsValid(DateTime businessDay, out string errorMessage) //businessDay: el día de "hoy" en el negocio (puede diferir del de SystemTime.Today())
            {
                errorMessage = string.Empty;
                if (coupon.LastValidDate != null)
                {
                    if (coupon.LastValidDate < businessDay)
                    {
                        errorMessage = Localize.Text(Res.Msg.MSG_COUPON_IS_EXPIRED, coupon.Code, coupon.LastValidDate);
                        return false;
                    }
                }
                return true;
            }

            #endregion
        }
    }
}
