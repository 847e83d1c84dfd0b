/*
 * Encodes the delivery lifecycle as a transition table plus status groupings, exposed as
 * DeliveryStatus extensions. The listed statuses run forward through New, Accepted, Preparing,
 * Prepared, Delivering and Delivered. A status may jump to any later one or to Rejected, but never
 * back or to itself. Completed and Pending are derived from All through IsCompleted and IsPending,
 * so editing those methods changes the arrays.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Common.Restaurant
{
    public static class DeliveryStatusEx
    {
        /// <summary>
        /// Rejected is terminal with an empty list, and Delivered can only move to Rejected. For
        /// example, Preparing may go straight to Delivered but not back to Accepted.
        /// </summary>
        public static readonly Dictionary<DeliveryStatus, DeliveryStatus[]> TRANSITIONS = new()
        {
            { DeliveryStatus.Rejected, [] },
            {
                DeliveryStatus.New,
                [
                    DeliveryStatus.Accepted,
                    DeliveryStatus.Preparing,
                    DeliveryStatus.Prepared,
                    DeliveryStatus.Delivering,
                    DeliveryStatus.Delivered,
                    DeliveryStatus.Rejected,
                ]
            },
            {
                DeliveryStatus.Accepted,
                [
                    DeliveryStatus.Preparing,
                    DeliveryStatus.Prepared,
                    DeliveryStatus.Delivering,
                    DeliveryStatus.Delivered,
                    DeliveryStatus.Rejected,
                ]
            },
            {
                DeliveryStatus.Preparing,
                [
                    DeliveryStatus.Prepared,
                    DeliveryStatus.Delivering,
                    DeliveryStatus.Delivered,
                    DeliveryStatus.Rejected,
                ]
            },
            {
                DeliveryStatus.Prepared,
                [
                    DeliveryStatus.Delivering,
                    DeliveryStatus.Delivered,
                    DeliveryStatus.Rejected,
                ]
            },
            {
                DeliveryStatus.Delivering,
                [
                    DeliveryStatus.Delivered,
                    DeliveryStatus.Rejected,
                ]
            },
            {
                DeliveryStatus.Delivered,
                [
                    DeliveryStatus.Rejected,
                ]
            }
        };

        /// <summary>
        /// Allowed for exactly the statuses that IsCompleted rejects.
        /// </summary>
        public static bool CanChangeDeliveryPerson(this DeliveryStatus current)
        {
            return !current.IsIn(
                DeliveryStatus.Rejected,
                DeliveryStatus.Delivered);
        }

        public static bool CanNavigateTo(this DeliveryStatus current, DeliveryStatus next)
        {
            // The indexer throws KeyNotFoundException for a status missing from the table instead
            // of returning false.
            return TRANSITIONS[current].Contains(next);
        }

        /// <summary>
        /// A status in neither this list nor IsCompleted's list would count as neither pending nor
        /// completed.
        /// </summary>
        public static bool IsPending(this DeliveryStatus status)
        {
            return status.IsIn(
                DeliveryStatus.New,
                DeliveryStatus.Accepted,
                DeliveryStatus.Preparing,
                DeliveryStatus.Prepared,
                DeliveryStatus.Delivering);
        }

        public static bool IsCompleted(this DeliveryStatus status)
        {
            return status.IsIn(
                DeliveryStatus.Rejected,
                DeliveryStatus.Delivered);
        }

        /// <summary>
        /// Builds a new array on every read, in the order Enum.GetValues gives, so callers may
        /// modify it. Completed and Pending keep that order.
        /// </summary>
        public static DeliveryStatus[] All
        {
            get 
            {
                return Enum.GetValues(typeof(DeliveryStatus)).Cast<DeliveryStatus>().ToArray();
            }
        }

        public static DeliveryStatus[] Completed
        {
            get
            {
                return All.Where(IsCompleted).ToArray();
            }
        }

        public static DeliveryStatus[] Pending
        {
            get
            {
                return All.Where(IsPending).ToArray();
            }
        }
    }
}
