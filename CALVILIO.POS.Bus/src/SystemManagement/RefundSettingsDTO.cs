/*
 * Holds refund settings: the full list of payment methods, the subset allowed for refunds, a flag
 * to print a voucher and the payment method used for vouchers. It adds value equality on top of
 * the protobuf-net contract. Equals compares both arrays element by element, then PrintVoucher,
 * then VoucherPaymentMethod. GetHashCode folds the same four members in the same order, so equal
 * instances hash alike as long as PaymentMethodDTO's own Equals and GetHashCode agree with each
 * other.
 */
using System;
using System.Linq;
using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement
{
    [ProtoContract]
    public class RefundSettingsDTO
    {
        public RefundSettingsDTO()
        {
            // Both arrays start empty rather than null. An empty array and a null array are not
            // equal to each other under ArraysEqual.
            ExistingPaymentMethods = new Sales.Cashdrawer.DTOs.PaymentMethodDTO[0];
            AllowedPaymentMethods = new Sales.Cashdrawer.DTOs.PaymentMethodDTO[0];
            PrintVoucher = false;
            VoucherPaymentMethod = new Sales.Cashdrawer.DTOs.PaymentMethodDTO();
        }

        [ProtoMember(1)]
        public Sales.Cashdrawer.DTOs.PaymentMethodDTO[] ExistingPaymentMethods { get; set; }

        [ProtoMember(2)]
        public Sales.Cashdrawer.DTOs.PaymentMethodDTO[] AllowedPaymentMethods { get; set; }

        [ProtoMember(3)]
        public Boolean PrintVoucher { get; set; }

        [ProtoMember(4)]
        public Sales.Cashdrawer.DTOs.PaymentMethodDTO VoucherPaymentMethod { get; set; }

        /// <summary>
        /// Null gives false and the same instance gives true before any member is compared.
        /// </summary>
        public bool Equals(RefundSettingsDTO other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The arrays are compared by contents, element by element.
            return ArraysEqual(other.ExistingPaymentMethods, this.ExistingPaymentMethods)
                    && ArraysEqual(other.AllowedPaymentMethods, this.AllowedPaymentMethods)
                    && other.PrintVoucher.Equals(this.PrintVoucher)
                    && other.VoucherPaymentMethod.Equals(this.VoucherPaymentMethod);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type check is exact, so an instance of a subclass never equals a
            // RefundSettingsDTO, which keeps Equals symmetric.
            if (obj.GetType() != typeof(RefundSettingsDTO)) return false;
            return Equals((RefundSettingsDTO)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                // ArrayHash gives 0 for null and 1 for an empty array. A null list and an empty
                // list therefore hash differently, matching ArraysEqual, which treats them as
                // unequal.
                var result = ArrayHash(ExistingPaymentMethods);
                result = (result * 397) ^ ArrayHash(AllowedPaymentMethods);
                result = (result * 397) ^ PrintVoucher.GetHashCode();
                result = (result * 397) ^ VoucherPaymentMethod.GetHashCode();
                return result;
            }
        }

        private static bool ArraysEqual(Sales.Cashdrawer.DTOs.PaymentMethodDTO[] a, Sales.Cashdrawer.DTOs.PaymentMethodDTO[] b)
        {
            // The same reference counts as equal, including both arrays being null; exactly one
            // null does not.
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            // SequenceEqual uses each element's own Equals, so the result depends on how
            // PaymentMethodDTO defines equality.
            return a.SequenceEqual(b);
        }

        private static int ArrayHash(Sales.Cashdrawer.DTOs.PaymentMethodDTO[] a)
        {
            if (a == null) return 0;
            unchecked
            {
                var h = 1;
                // Element order matters: each step multiplies the running value by 397 and XORs in
                // the next element's hash, with null elements counting as 0. For a single element
                // with hash 5, (1 * 397) ^ 5 = 392.
                foreach (var item in a)
                    h = (h * 397) ^ (item != null ? item.GetHashCode() : 0);
                return h;
            }
        }
    }
}
