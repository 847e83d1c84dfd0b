/*
 * Describes a product as seen by stock: id, name, cost price, unit, size, colour and a lot-control
 * flag, with value equality over all seven. One constructor fills in defaults with new nested
 * objects; the other takes every value as given. The public Equals(object) checks for null and
 * type before the protected comparison runs.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockedProductDTO
{
    public StockedProductDTO()
    {
        Id = 0;
        Name = "";
        HasLotControl = false;
        CostPrice = decimal.Zero;
        Unit = new UnitOfMeasurementDTO();
        Size = new SizeDTO();
        Color = new ColorDTO();
    }

    /// <summary>
    /// Assigns the arguments as passed, so a null unit, size or colour stays null; the Equals and
    /// GetHashCode below both cope with that.
    /// </summary>
    public StockedProductDTO(int id, string name, decimal costPrice, bool hasLotControl, UnitOfMeasurementDTO unit,
        SizeDTO size, ColorDTO color)
    {
        Id = id;
        Name = name;
        HasLotControl = hasLotControl;
        CostPrice = costPrice;
        Unit = unit;
        Size = size;
        Color = color;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public decimal CostPrice { get; set; }
    public UnitOfMeasurementDTO Unit { get; set; }
    public SizeDTO Size { get; set; }
    public ColorDTO Color { get; set; }
    public bool HasLotControl { get; set; }

    protected bool Equals(StockedProductDTO other)
    {
        // The static object.Equals handles a null on either side before calling the nested type's
        // Equals. Boxing the two bools still compares them by value.
        return Id == other.Id && Name == other.Name && CostPrice == other.CostPrice && Equals(Unit, other.Unit)
                              && Equals(Size, other.Size)
                              && Equals(Color, other.Color) && Equals(HasLotControl, other.HasLotControl);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact runtime type match, so a derived instance never equals a base one.
        if (obj.GetType() != GetType())
            return false;
        return Equals((StockedProductDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked lets the arithmetic wrap on overflow, and null members contribute 0. For
            // example, Id 1 gives 397 before the Name hash is xored in.
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ CostPrice.GetHashCode();
            hashCode = (hashCode * 397) ^ (Unit != null ? Unit.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Size != null ? Size.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Color != null ? Color.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ HasLotControl.GetHashCode();
            return hashCode;
        }
    }
}
