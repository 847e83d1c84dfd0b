/*
 * Holds one section of a menu: its name, its preparation order, how many items may be picked from
 * it and the category those items come from. Equality compares all four fields by value.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Catalogue;

public class MenuGroup
{
    private readonly PreparationOrder preparationOrder;
    private string name;
    private readonly int maxItems;
    private readonly Category itemsCategory;

    protected MenuGroup()
    {
    }

    public MenuGroup(string name,
                     PreparationOrder preparationOrder,
                     int maxItems,
                     Category itemsCategory)
    {
        Check.Require(!string.IsNullOrEmpty(name), "name is required");
        Check.Require(maxItems >= 1, "maxitems >= 1");
        Check.Require(itemsCategory != null, "La categoría de los artículos no puede ser nula");
        // The Null preparation order is rejected as well as null, so every group built through
        // this constructor has a real one.
        Check.Require(preparationOrder != null && preparationOrder != PreparationOrder.Null, "El orden de preparación no puede ser nulo");


        this.name = name;
        this.preparationOrder = preparationOrder;
        this.maxItems = maxItems;
        this.itemsCategory = itemsCategory;
    }

    public string Name => name;

    /// <summary>
    /// Name takes part in Equals and GetHashCode, so renaming an instance changes both its equality
    /// and its hash.
    /// </summary>
    public void SetName(string name)
    {
        this.name = name;
    }

    public PreparationOrder PreparationOrder => preparationOrder;

    public int MaxItems => maxItems;

    public Category ItemsCategory => itemsCategory;

    public bool Equals(MenuGroup other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;

        return
            Equals(other.name, name) &&
            Equals(other.preparationOrder, preparationOrder) &&
            other.maxItems == maxItems &&
            Equals(other.itemsCategory, itemsCategory);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact type test means an instance of a derived class never equals a MenuGroup.
        if (obj.GetType() != typeof (MenuGroup)) return false;
        return Equals((MenuGroup) obj);
    }

    public override int GetHashCode()
    {
        // Combines the four field hashes with the multiply-by-397 and XOR pattern, and a null name
        // or category contributes 0.
        return ((((name != null ? name.GetHashCode() : 0)*397 ^ preparationOrder.GetHashCode())*397 ^ maxItems)*397) ^ (itemsCategory != null ? itemsCategory.GetHashCode() : 0);
    }
}
