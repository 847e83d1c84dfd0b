/*
 * Tracks, per offer id, how many times an offer has been applied to a ticket and whether it was
 * cancelled. Each entry is an immutable Status, so every change replaces the entry in the set with
 * a new copy. Apply adds one to an offer's count, creating the entry at zero first if needed.
 * CancelAll and InvertAll rebuild every entry through UpdateOffers. Clone gives an independent
 * set, so edits to the copy leave the original's set untouched.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Ordering
{
    public class AppliedTicketOffers
    {
        /// <summary>
        /// Keeps one entry per offer id, which Apply maintains. Lookups use SingleOrDefault, so two
        /// entries with the same id would throw.
        /// </summary>
        private readonly ISet<Status> offers;

        public AppliedTicketOffers()
        {
            offers = new HashSet<Status>();
        }

        private AppliedTicketOffers(ISet<Status> offers)
        {
            this.offers = offers;
        }


        public bool IsEmpty { get { return offers.Count == 0; } }

        /// <summary>
        /// Returns 0 for an unknown offer. After two Apply calls it returns 2, and after a
        /// following InvertAll it returns -2.
        /// </summary>
        public int GetCount(int offerId)
        {
            return offers.SingleOrDefault(x => x.OfferId == offerId).ToMaybe()
                .Convert(x => x.Count)
                .GetValueOr(0);
        }

        public void Apply(int offerId)
        {
            var offer = offers.SingleOrDefault(x => x.OfferId == offerId) ?? Status.New(offerId);
            // Status equality and hashing cover every field, so the old entry must be removed by
            // the instance found before its updated copy is added.
            offers.Remove(offer);
            offers.Add(offer.Apply());
        }

        public void ClearAll() {
            offers.Clear();
        }

        public void CancelAll()
        {
            UpdateOffers(x => x.Cancel());
        }

        private void UpdateOffers(System.Func<Status, Status> updater)
        {
            // ToArray runs the lazy Select before Clear; otherwise the projection would enumerate
            // an already emptied set.
            var updates = offers.Select(updater).ToArray();
            offers.Clear();
            offers.AddAll(updates);
        }


        public void InvertAll() {
            UpdateOffers(x => x.Invert());
        }

        public IEnumerable<Status> GetAll()
        {
            return offers.AsEnumerable();
        }

        public AppliedTicketOffers Clone()
        {
            return new AppliedTicketOffers(new HashSet<Status>(
                offers.Select(x => x.Clone())
                ));
        }


        /// <summary>
        /// An immutable snapshot of one offer. Cancel, Invert and Apply each return a new instance
        /// and leave this one unchanged.
        /// </summary>
        public class Status
        {
            private readonly int offerId;
            private readonly int count;
            private readonly bool isCancelled;

            protected Status()
            {
            }

            public static Status New(int offerId)
            {
                return new Status(offerId, 0, false);
            }

            private Status(int offerId, int count, bool isCancelled)
            {
                this.offerId = offerId;
                this.count = count;
                this.isCancelled = isCancelled;
            }

            public int OfferId { get { return offerId; } }
            public int Count { get { return count; } }
            public bool IsCancelled { get { return isCancelled; } }


            public Status Cancel()
            {
                return new Status(offerId, count, true);
            }

            public Status Invert()
            {
                return new Status(offerId, -count, isCancelled);
            }

            public Status Apply()
            {
                return new Status(offerId, count + 1, isCancelled);
            }


            /// <summary>
            /// Compares all three fields, so statuses for the same offer but with different counts
            /// or cancel flags are distinct set members.
            /// </summary>
            protected bool Equals(Status other)
            {
                return offerId == other.offerId && count == other.count && isCancelled.Equals(other.isCancelled);
            }

            public override bool Equals(object? obj) {
                if (obj == null) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != GetType()) return false;
                return Equals((Status) obj);
            }

            public override int GetHashCode()
            {
                // Multiplication overflow wraps instead of throwing.
                unchecked {
                    var hashCode = offerId;
                    hashCode = (hashCode*397) ^ count;
                    hashCode = (hashCode*397) ^ isCancelled.GetHashCode();
                    return hashCode;
                }
            }

            public Status Clone()
            {
                return new Status(offerId, count, isCancelled);
            }
        }  
    }
}
