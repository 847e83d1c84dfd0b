/*
 * Immutable record of whether an order is cancelled and, if so, why and by which user, with a
 * shared Null instance for the not-cancelled case.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering
{
    public class CancelStatus
    {
        public static readonly CancelStatus Null = new CancelStatus();

        private readonly bool isCancelled;
        private readonly string reason;
        private readonly int? userId;

        public CancelStatus()
        {
            isCancelled = false;
            reason = "";
            userId = null;
        }

        public CancelStatus(bool isCancelled, string reason, int? userId)
        {
            // A cancelled status needs both a reason and a user, while a non-cancelled one may
            // carry any values.
            Check.Require(!isCancelled || (reason != null && userId != null),
                          "Si está cancelado, la razón y el ID de usuario deben tener un valor");
            this.isCancelled = isCancelled;
            this.reason = reason;
            this.userId = userId;
        }

        public bool IsCancelled
        {
            get { return isCancelled; }
        }

        public string Reason
        {
            get { return reason; }
        }

        public int? UserId
        {
            get { return userId; }
        }

        /// <summary>
        /// Any non-cancelled status clones to the shared Null, so its reason and user are dropped:
        /// new CancelStatus(false, "x", 5).Clone() yields reason "" and user null.
        /// </summary>
        public CancelStatus Clone()
        {
            if (!IsCancelled)
                return Null;

            return new CancelStatus(isCancelled, reason, userId);
        }
    }
}
