/*
 * One tip payment: method id and name, amount, and card transaction. Equality is by value over
 * these four fields, and the hash is built from the same four, so equal payments hash alike.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs;

public class TipPaymentDTO
{
    public TipPaymentDTO()
    {
        CardTransaction = new CardTransactionDTO();
        MethodId = 0;
        MethodName = string.Empty;
        Amount = decimal.Zero;
    }

    public int MethodId { get; set; }
    public string MethodName { get; set; }
    public decimal Amount { get; set; }
    public CardTransactionDTO CardTransaction { get; set; }

    protected bool Equals(TipPaymentDTO other)
    {
        // MethodName uses ordinal string ==. Amount compares decimals by numeric value, so 5.0m
        // equals 5.00m. CardTransaction goes through the static object.Equals, which returns true
        // for two nulls and otherwise calls that object's own Equals.
        return MethodId == other.MethodId && MethodName == other.MethodName && Amount == other.Amount 
                                           && Equals(CardTransaction, other.CardTransaction);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires an exact type match, so an instance of a derived class never equals a plain
        // TipPaymentDTO.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((TipPaymentDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = MethodId;
            // Uses the same multiply-by-397-and-xor scheme as TicketLocationDTO. With MethodId 3
            // and a null MethodName, the value after this line is 3 * 397 ^ 0 = 1191.
            hashCode = (hashCode * 397) ^ (MethodName != null ? MethodName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ Amount.GetHashCode();
            // A null CardTransaction adds 0, which matches Equals treating two null transactions
            // as equal.
            hashCode = (hashCode * 397) ^ (CardTransaction != null ? CardTransaction.GetHashCode() : 0);
            return hashCode;
        }
    }
}
