using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using static CALVILIO.Common.DBC.Check;

namespace CALVILIO.POS.Domain.Warehouse;

public class UnitOfMeasurement : Entity<UnitOfMeasurement>
{
    protected UnitOfMeasurement() : base() { }

    public static UnitOfMeasurement Base(string name)
    {
        // Base units always have a factor of 1.
        return new UnitOfMeasurement(name, 1, true);
    }

    /// <summary>
    /// The factor is the number of base units in one of this unit. For example, factor 12 means 3
    /// of this unit equal 36 base units.
    /// </summary>
    public static UnitOfMeasurement Additional(string name, decimal unitToBaseFactor)
    {
        return new UnitOfMeasurement(name, unitToBaseFactor, false);
    }

    private UnitOfMeasurement(string name, decimal unitToBaseFactor, bool isBase)
    {
        this.Name = name;
        // The factor is assigned before isBase, so while this constructor runs the base-only check
        // sees false. Base keeps the rule by passing 1.
        this.UnitToBaseFactor = unitToBaseFactor;
        this.isBase = isBase;
    }

    private string name;
    private decimal unitToBaseFactor;
    private readonly bool isBase;

    /// <summary>
    ///     Obtiene o establece el nombre de la unidad
    /// </summary>
    public virtual string Name
    {
        get { return name; }
        set
        {
            Require(!string.IsNullOrEmpty(value), "El nombre no puede ser vacío");
            name = value;
        }
    }

    /// <summary>
    ///     Obtiene o establece la cantidad de unidades base equivalente a una unidad En el caso de las unidades base el factor
    ///     es 1
    /// </summary>
    public virtual decimal UnitToBaseFactor
    {
        get { return unitToBaseFactor; }
        set
        {
            Require((value > 0), "El factor de conversión deber ser > 0");
            // After construction, a base unit's factor can only be set to 1.
            Require(!isBase || (value == 1), "El factor de conversión de la unidad base sólo puede ser 1");
            unitToBaseFactor = value;
        }
    }

    public virtual bool IsBase => isBase;

    public override string ToString() => $"Unidad de Medida/{Id}: {Name}";
}
