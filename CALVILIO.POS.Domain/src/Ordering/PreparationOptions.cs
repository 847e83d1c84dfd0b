/*
 * A value object that pairs a preparation type with a preparation order. The Null sentinels are
 * stored internally as null and given back on read, so Type and Order never return null. An
 * instance built from the sentinels equals one built from nulls. Equality and the hash code rely
 * on the two parts' own Equals and GetHashCode.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Ordering {

    public class PreparationOptions {

        public static readonly PreparationOptions Null = new PreparationOptions(PreparationType.Null, PreparationOrder.Null);

        private readonly PreparationType type;
        private readonly PreparationOrder order;

        /// <summary>
        /// Both fields stay null, which reads back as the Null sentinels.
        /// </summary>
        protected PreparationOptions(){}

        public PreparationOptions(PreparationType type, PreparationOrder order) {
            this.type = ReferenceEquals(type, PreparationType.Null) ? null : type;
            this.order = ReferenceEquals(order, PreparationOrder.Null) ? null : order;
        }
        
        public PreparationType Type {
            get { return type ?? PreparationType.Null; }
        } 
       
        public PreparationOrder Order {
            get { return order ?? PreparationOrder.Null; }
        }

        #region Logical Equality

        public bool Equals(PreparationOptions other) {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            return Equals(other.type, type) && Equals(other.order, order);
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // The type must match exactly, so a subclass instance never equals one through this
            // overload, although Equals(PreparationOptions) has no such check.
            if (obj.GetType() != typeof (PreparationOptions)) {
                return false;
            }
            return Equals((PreparationOptions) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // A missing part adds 0, so an instance with both parts null hashes to 0.
                return ((type != null ? type.GetHashCode() : 0)*397) ^ (order != null ? order.GetHashCode() : 0);
            }
        }
        #endregion

    }
}
