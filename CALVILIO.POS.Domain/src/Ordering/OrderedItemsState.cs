/*
 * Pairs a preparation order with a flag saying whether its items were already requested; both
 * values are set once by the constructor and only read afterwards.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Ordering {
    /// <summary>
    /// Pairs a preparation order with whether its items have already been requested.
    /// </summary>
    public class OrderedItemsState {

        private readonly PreparationOrder order;
        private readonly bool hasBeenRequested;

        /// <summary>
        /// The order is stored without a null check, so a null reference is returned unchanged by
        /// Order.
        /// </summary>
        public OrderedItemsState(PreparationOrder order, bool hasBeenRequested) {
            this.order = order;
            this.hasBeenRequested = hasBeenRequested;
        }

        public PreparationOrder Order {
            get { return order; }
        }

        public bool HasBeenRequested {
            get { return hasBeenRequested; }
        }

    }
}
