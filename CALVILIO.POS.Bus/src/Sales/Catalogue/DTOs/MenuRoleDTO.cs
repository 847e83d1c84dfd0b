/*
 * Menu role compared by value across all five fields: name, style, preparation order, item limit
 * and category.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class MenuRoleDTO : IStylableDTO
{
    public string Name { get; set; }
    public StyleDTO Style {  get; set; }
    public int PreparationOrderId {  get; set; }
    public int MaxItems { get; set; }

    public ProductGroupForSaleDTO Category { get; set; }

    public MenuRoleDTO()
    {
        Style = new StyleDTO();
        PreparationOrderId = 0;
        MaxItems = 0;
        Name = "";
        Category = new ProductGroupForSaleDTO();
    }

    public bool Equals(MenuRoleDTO? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Style and Category go through object.Equals, so their comparison defers to the Equals of
        // StyleDTO and ProductGroupForSaleDTO.
        return Equals(other.Name, Name) && Equals(other.Style, Style) && Equals(other.PreparationOrderId, PreparationOrderId) && other.MaxItems == MaxItems && Equals(other.Category, Category);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Exact type match only; a subclass instance is rejected before the typed comparison.
        if (obj.GetType() != typeof(MenuRoleDTO)) return false;
        return Equals((MenuRoleDTO) obj);
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running hash by 397 and XORs in the next field; with Name,
        // Style and Category null, PreparationOrderId 0 and MaxItems 2 the result is 2*397 = 794.
        return ((((((Name != null ? Name.GetHashCode() : 0)*397) ^ (Style != null ? Style.GetHashCode() : 0))*397) ^ PreparationOrderId.GetHashCode())*397 ^ MaxItems) * 397 ^ (Category != null ? Category.GetHashCode() : 0);
    }
}
