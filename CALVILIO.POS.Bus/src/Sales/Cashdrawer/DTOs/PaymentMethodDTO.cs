/*
 * Describes one payment method and the flags that control how payments with it behave, such as
 * change, tips, card processing, balance inclusion, refunds and customer requirements. The class
 * gives value equality: Equals and GetHashCode use the same eighteen properties, so instances with
 * matching fields compare equal and hash alike. Every property is settable, so changing an
 * instance after placing it in a hash-based collection changes its hash.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs
{
    public class PaymentMethodDTO : IWithIdentity, IStylableDTO
    {
        public PaymentMethodDTO()
        {
            Id = 0;
            Name = string.Empty;
            GiveChange = false;
            AllowOverPaid = false;
            RegisterTip = false;
            IsCash = false;
            IncludeInBalance = false;
            AllowExtraInformation = false;
            UseCardProcessor = false;
            ExtractTipFromCashdrawer = false;
            UseAsOnlineReservationPayment = false;
            // Style and RequiredCustomerType start as fresh objects. Whether two new instances
            // compare equal therefore depends on how StyleDTO and CustomerTypeInListDTO define
            // Equals.
            Style = new StyleDTO();
            RequireCustomer = false;
            RequiredCustomerType = new CustomerTypeInListDTO();
            // MaxAllowedPayment starts null. In Equals, two null values compare equal, and a null
            // value never equals any set amount.
            MaxAllowedPayment = null;
            UseAsDeliveryPersonBalance = false;
            IsValidForRefund = false;
            IsRefundVoucher = false;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsCash { get; set; }
        public bool AllowOverPaid { get; set; }
        public bool GiveChange { get; set; }
        public bool RegisterTip { get; set; }
        public bool AllowExtraInformation { get; set; }
        public bool UseCardProcessor { get; set; }
        public StyleDTO Style { get; set; }
        public bool IncludeInBalance { get; set; }
        public bool ExtractTipFromCashdrawer { get; set; }
        public bool UseAsOnlineReservationPayment { get; set; }
        //Customer Required for payment
        public bool RequireCustomer { get; set; }
        public CustomerTypeInListDTO RequiredCustomerType { get; set; }
        public decimal? MaxAllowedPayment { get; set; }
        public bool UseAsDeliveryPersonBalance { get; set; }//    use this payment method to Asign the balance to de delivery men (It matches the cashdrawer but a specific payment is required)
        public bool IsValidForRefund { get; set; }
        public bool IsRefundVoucher { get; set; }
        /// <summary>
        /// Compares every property. Name uses string value comparison, and Style and
        /// RequiredCustomerType go through the static object.Equals, which treats two nulls as
        /// equal and returns false when only one side is null.
        /// </summary>
        protected bool Equals(PaymentMethodDTO other)
        {
            return Id == other.Id && Name == other.Name && IsCash == other.IsCash && AllowOverPaid == other.AllowOverPaid && GiveChange == other.GiveChange && RegisterTip == other.RegisterTip && AllowExtraInformation == other.AllowExtraInformation && UseCardProcessor == other.UseCardProcessor && Equals(Style, other.Style) && IncludeInBalance == other.IncludeInBalance && ExtractTipFromCashdrawer == other.ExtractTipFromCashdrawer && UseAsOnlineReservationPayment == other.UseAsOnlineReservationPayment && RequireCustomer == other.RequireCustomer && Equals(RequiredCustomerType, other.RequiredCustomerType) && MaxAllowedPayment == other.MaxAllowedPayment && UseAsDeliveryPersonBalance == other.UseAsDeliveryPersonBalance && IsValidForRefund == other.IsValidForRefund && IsRefundVoucher == other.IsRefundVoucher;
        }

        /// <summary>
        /// Returns false for null and true at once for the same reference. It requires the exact
        /// same runtime type, so an instance of a derived type never equals a base instance.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PaymentMethodDTO)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor chain overflow and wrap around instead of
            // throwing in a checked build.
            unchecked
            {
                // Starts from Id and folds in each property as hash*397 xor propertyHash, in the
                // same order as Equals. Null references add 0. For example, Id 2 with a null Name
                // gives 2*397 ^ 0 = 794 before IsCash is folded in.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsCash.GetHashCode();
                hashCode = (hashCode * 397) ^ AllowOverPaid.GetHashCode();
                hashCode = (hashCode * 397) ^ GiveChange.GetHashCode();
                hashCode = (hashCode * 397) ^ RegisterTip.GetHashCode();
                hashCode = (hashCode * 397) ^ AllowExtraInformation.GetHashCode();
                hashCode = (hashCode * 397) ^ UseCardProcessor.GetHashCode();
                hashCode = (hashCode * 397) ^ (Style != null ? Style.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IncludeInBalance.GetHashCode();
                hashCode = (hashCode * 397) ^ ExtractTipFromCashdrawer.GetHashCode();
                hashCode = (hashCode * 397) ^ UseAsOnlineReservationPayment.GetHashCode();
                hashCode = (hashCode * 397) ^ RequireCustomer.GetHashCode();
                hashCode = (hashCode * 397) ^ (RequiredCustomerType != null ? RequiredCustomerType.GetHashCode() : 0);
                // Nullable decimal GetHashCode returns 0 when there is no value, so a null
                // MaxAllowedPayment needs no separate check.
                hashCode = (hashCode * 397) ^ MaxAllowedPayment.GetHashCode();
                hashCode = (hashCode * 397) ^ UseAsDeliveryPersonBalance.GetHashCode();
                hashCode = (hashCode * 397) ^ IsValidForRefund.GetHashCode();
                hashCode = (hashCode * 397) ^ IsRefundVoucher.GetHashCode();
                return hashCode;
            }
        }
    }
}
