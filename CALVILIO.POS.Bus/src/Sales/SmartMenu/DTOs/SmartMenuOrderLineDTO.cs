/*
 * The lines of a smart menu order form a small hierarchy: an abstract base that holds the
 * quantity, and two subclasses. One subclass points at a menu by id; the other points at a product
 * sale format and adds add-in sale format ids, notes and a group name.
 */
namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public abstract class SmartMenuOrderLineDTO
{
    public SmartMenuOrderLineDTO()
    {
        Quantity = decimal.Zero;
    }

    public decimal Quantity { get; set; }
    
    /// <summary>
    /// Direct cast, so it throws InvalidCastException when the line is not a T; call Is&lt;T&gt;
    /// first when the kind of line is not known.
    /// </summary>
    public T As<T>() where T : SmartMenuOrderLineDTO { return (T)this; }

    /// <summary>
    /// True for T and for any subclass of T.
    /// </summary>
    public bool Is<T>() where T : SmartMenuOrderLineDTO { return this is T; }
}

public class SmartMenuMenuOrderLineDTO : SmartMenuOrderLineDTO
{
    public SmartMenuMenuOrderLineDTO()
    {
        MenuId = 0;
    }
    
    public int MenuId { get; set; }
}

public class SmartMenuProductOrderLineDTO : SmartMenuOrderLineDTO
{
    public SmartMenuProductOrderLineDTO()
    {
        SaleFormatId = 0;
        AddinSaleFormatIds = [];
        OwnerIndex = null;
        // Notes and AddinSaleFormatIds start as empty arrays, OwnerIndex starts null and GroupName
        // starts as an empty string.
        Notes = [];
        GroupName = "";
    }

    public int SaleFormatId { get; set; }
    public int[] AddinSaleFormatIds { get; set; }
    public int? OwnerIndex { get; set; }
    public string[] Notes { get; set; }
    public string GroupName { get; set; }
}
