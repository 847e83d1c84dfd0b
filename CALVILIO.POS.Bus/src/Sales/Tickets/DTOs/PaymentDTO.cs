/*
 * Describes one payment applied to a ticket and implements IPayment. It combines the method's
 * settings (cash, giving change, overpayment, tips, extra information, card processor, refund
 * voucher) with this payment's amount, tip, text and card transaction. Equality is value-based
 * across every property, and the hash mixes the same properties, so two payments with identical
 * contents compare equal and hash alike.
 */
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class PaymentDTO : IPayment
    {
        public PaymentDTO()
        {
            MethodId = 0;
            MethodName = string.Empty;
            GiveChange = false;
            AllowOverPaid = false;
            AllowExtraInformation = false;
            UseCardProcessor = false;
            RegisterTip = false;
            IsCash = false;
            Amount = 0;
            TipAmount = 0;
            ExtraInformation = "";
            IsRefundVoucher = false;
            CardTransaction = new CardTransactionDTO();
        }

        public int MethodId { get; set; }
        public string MethodName { get; set; }
        public bool IsCash { get; set; }
        public bool GiveChange { get; set; }
        public bool AllowOverPaid { get; set; }
        public bool RegisterTip { get; set; }
        public decimal Amount { get; set; }
        public bool UseCardProcessor { get; set; }
        public decimal TipAmount { get; set; }
        public bool AllowExtraInformation { get; set; }
        public string ExtraInformation { get; set; }
        public CardTransactionDTO CardTransaction { get; set; }
        public bool IsRefundVoucher { get; set; }

        /// <summary>
        /// Compares all thirteen properties and assumes other is not null, which the public Equals
        /// checks before calling it. Strings are compared with ordinal ==. CardTransaction goes
        /// through object.Equals, so two null transactions match.
        /// </summary>
        protected bool Equals(PaymentDTO other)
        {
            return MethodId == other.MethodId && MethodName == other.MethodName && IsCash == other.IsCash && GiveChange == other.GiveChange && AllowOverPaid == other.AllowOverPaid && RegisterTip == other.RegisterTip && Amount == other.Amount && UseCardProcessor == other.UseCardProcessor && TipAmount == other.TipAmount && AllowExtraInformation == other.AllowExtraInformation && ExtraInformation == other.ExtraInformation && Equals(CardTransaction, other.CardTransaction) && IsRefundVoucher == other.IsRefundVoucher;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match, so an instance of a subclass never equals a
            // plain PaymentDTO, even when every value is the same.
            if (obj.GetType() != GetType()) return false;
            return Equals((PaymentDTO) obj);
        }

        public override int GetHashCode()
        {
            // The unchecked block keeps the multiply-and-XOR wrapping on overflow, even in a
            // checked build. Example: MethodId 2 with a null MethodName gives 2*397 ^ 0 = 794, and
            // IsCash true then gives 794*397 ^ 1 = 315219. Null strings and a null transaction
            // each add 0.
            unchecked
            {
                var hashCode = MethodId;
                hashCode = (hashCode * 397) ^ (MethodName != null ? MethodName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsCash.GetHashCode();
                hashCode = (hashCode * 397) ^ GiveChange.GetHashCode();
                hashCode = (hashCode * 397) ^ AllowOverPaid.GetHashCode();
                hashCode = (hashCode * 397) ^ RegisterTip.GetHashCode();
                hashCode = (hashCode * 397) ^ Amount.GetHashCode();
                hashCode = (hashCode * 397) ^ UseCardProcessor.GetHashCode();
                hashCode = (hashCode * 397) ^ TipAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ AllowExtraInformation.GetHashCode();
                hashCode = (hashCode * 397) ^ (ExtraInformation != null ? ExtraInformation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (CardTransaction != null ? CardTransaction.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsRefundVoucher.GetHashCode();
                return hashCode;
            }
        }
    }
}
