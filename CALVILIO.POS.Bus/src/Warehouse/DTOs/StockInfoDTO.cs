/*
 * Holds a product's stock quantity with its last input date and price, and gives the type value
 * equality. The two nullable fields start with no value.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockInfoDTO
{
    public StockInfoDTO()
    {
        ProductId = 0;
        Quantity = decimal.Zero;
        LastInputDate = new DateTime?();
        LastInputPrice = new decimal?();
    }

    public int ProductId { get; set; }
    public decimal Quantity { get; set; }
    public DateTime? LastInputDate { get; set; }
    public decimal? LastInputPrice { get; set; }

    /// <summary>
    /// Nullable Equals treats two nulls as equal and a null against a value as unequal, so an
    /// unknown last input matches only another unknown one.
    /// </summary>
    public bool Equals(StockInfoDTO other)
    {
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        return other.ProductId == ProductId && other.Quantity == Quantity && other.LastInputDate.Equals(LastInputDate) &&
               other.LastInputPrice.Equals(LastInputPrice);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Checks against typeof(StockInfoDTO) rather than GetType, so only exact StockInfoDTO
        // instances match and a subclass instance is rejected.
        if (obj.GetType() != typeof(StockInfoDTO))
            return false;
        return Equals((StockInfoDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Missing nullable values contribute 0. For example, ProductId 5 gives 1985 before the
            // Quantity hash is xored in.
            var hashCode = ProductId;
            hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
            hashCode = (hashCode * 397) ^
                       (LastInputDate.HasValue ? LastInputDate.Value.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^
                       (LastInputPrice.HasValue ? LastInputPrice.Value.GetHashCode() : 0);
            return hashCode;
        }
    }
}
