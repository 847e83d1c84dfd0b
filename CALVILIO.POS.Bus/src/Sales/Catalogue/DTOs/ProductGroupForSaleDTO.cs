/*
 * Product group with id, style and type, compared by value over all three and hashed to match.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable

public class ProductGroupForSaleDTO : IStylableDTO
{
    public int Id { get; set; }
    public StyleDTO Style { get; set; }
    public ProductGroupType Type { get; set; }

    public ProductGroupForSaleDTO()
    {
        Id = 0;
        Style = new StyleDTO();
        Type = ProductGroupType.Family;
    }

    public bool Equals(ProductGroupForSaleDTO? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Style goes through object.Equals, so it matches only if StyleDTO's own Equals says so.
        return other.Id == Id && Equals(other.Style, Style) && Equals(other.Type, Type);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != typeof(ProductGroupForSaleDTO)) return false;
        return Equals((ProductGroupForSaleDTO)obj);
    }

    public override int GetHashCode()
    {
        // For Id 3 and a null Style the hash is (3*397 ^ 0)*397 ^ Type.GetHashCode(), which is
        // 472827 ^ that enum hash.
        return (Id * 397 ^ (Style != null ? Style.GetHashCode() : 0))*397 ^ Type.GetHashCode();
    }
}
