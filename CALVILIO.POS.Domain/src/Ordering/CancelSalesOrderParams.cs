/*
 * Carries the originating terminal, business day and creation timestamp that a sales order
 * cancellation needs. The constructor is private, so instances come only from the three static
 * factories, and all three values are read-only once built.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Ordering
{
    public class CancelSalesOrderParams
    {
        private readonly PosBase originPos;
        private readonly DateTime businessDay;
        private readonly DateTime creationDate;

        /// <summary>
        /// Used when the cancellation starts at the terminal itself. The business day is the
        /// terminal's open day, or the value of SystemTime.Today() when no day is open. The
        /// creation time is the current time truncated to seconds.
        /// </summary>
        public static CancelSalesOrderParams FromPos(PosBase pos)
        {
            return new CancelSalesOrderParams(pos, 
                pos.IsDayOpened ? pos.GetBusinessDay() : SystemTime.Today(),
                SystemTime.NowTruncToSeconds());
        }

        /// <summary>
        /// Takes both dates from the caller unchanged. FromAdmin builds an identical object, and
        /// the two names only tell the call sites apart.
        /// </summary>
        public static CancelSalesOrderParams FromIntegrationServices(PosBase pos, DateTime businessDay, DateTime creationDate)
        {
            return new CancelSalesOrderParams(pos, businessDay, creationDate);
        }

        public static CancelSalesOrderParams FromAdmin(PosBase pos, DateTime businessDay, DateTime creationDate)
        {
            return new CancelSalesOrderParams(pos, businessDay, creationDate);
        }

        private CancelSalesOrderParams(PosBase originPos, DateTime businessDay, DateTime creationDate)
        {
            this.originPos = originPos;
            this.businessDay = businessDay;
            this.creationDate = creationDate;
        }

        public PosBase OriginPos
        {
            get { return originPos; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public DateTime CreationDate
        {
            get { return creationDate; }
        }
    }
}
