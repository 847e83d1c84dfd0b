/*
 * Immutable description of a product held in stock: id, name, cost price, lot-control flag, unit,
 * and an optional size and color that must be given together. A cost change produces a new
 * instance through WithNewCostPrice. Equality looks only at id, name and cost price.
 */
using System;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse;

public class StockedProduct
{
    private readonly int id;
    private readonly string name;
    private readonly decimal costPrice;
    private readonly bool hasLotControl;
    private readonly UnitOfMeasurement unit;
    private readonly Size size;
    private readonly Color color;

    public StockedProduct() {}

    public StockedProduct(int id, string name, decimal costPrice, bool hasLotControl, UnitOfMeasurement unit, Size size, Color color)
    {
        // Size and color must both be real values or both be the Null object. A size without a
        // color, or a color without a size, fails this check.
        CALVILIO.Common.DBC.Check.Require(object.Equals(color, Color.Null) == object.Equals(size, Size.Null), "Talla y color deben tener valores o ser ambos null");
        this.id = id;
        this.name = name;
        this.costPrice = costPrice;
        this.hasLotControl = hasLotControl;
        this.unit = unit;
        // Null objects are stored as null here, and the Size and Color getters below turn them
        // back into Size.Null and Color.Null.
        this.size = object.Equals(size, Size.Null) ? null : size;
        this.color = object.Equals(color, Color.Null) ? null : color;
    }

    public int Id
    {
        get { return id; }
    }

    public string Name
    {
        get { return name; }
    }

    public decimal CostPrice
    {
        get { return costPrice; }
    }
    
    public UnitOfMeasurement Unit
    {
        get { return unit; }
    }

    public StockedProduct WithNewCostPrice(decimal newCostPrice)
    {
        return new StockedProduct(id, name, newCostPrice, hasLotControl, unit, size, color);
    }
    
    public Size Size => this.size ?? Size.Null;

    public Color Color => this.color ?? Color.Null;

    public bool HasLotControl
    {
        get { return hasLotControl; }
    }

    protected bool Equals(StockedProduct other)
    {
        // Unit, size, color and lot control are ignored, so two products that differ only in those
        // fields are equal.
        return id == other.id && string.Equals(name, other.name) && costPrice == other.costPrice;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((StockedProduct) obj);
    }

    public override int GetHashCode()
    {
        return ((id*397) ^ (name != null ? name.GetHashCode() : 0))*397 ^
                costPrice.GetHashCode();
    }
}
