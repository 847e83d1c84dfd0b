/*
 * Named set of units made of one base unit followed by additional units that are not base units.
 * The base unit is kept at the front of the list, and GetAdditionalUnits relies on that.
 * SetAdditionalUnits replaces everything after the base unit and keeps the base.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse;

using System;
using CALVILIO.Common.DBC;

/// <summary>
///     Representa un Sistema de Medida que consta de una unidad base y N adicionales La unidades deben ser respectivamente
///     múltiplos de la base
/// </summary>
public class SystemOfMeasurement : LogicalDeletionEntity<SystemOfMeasurement>
{
    private          string                  name;
    private readonly IList<UnitOfMeasurement> allUnits;

    public SystemOfMeasurement()
    {
        allUnits = new List<UnitOfMeasurement>();
    }

    public SystemOfMeasurement(string name, UnitOfMeasurement baseUnit, params UnitOfMeasurement[] additionalUnits)
    {
        Check.Require(baseUnit != null, "La unidad base no puede ser nula");
        Check.Require((baseUnit.IsBase), "la unidad base deber ser base");
        // additionalUnits may be empty but must not be null.
        Check.Require(additionalUnits != null && additionalUnits.All(x => !x.IsBase), "Las unidades adicionales no pueden ser base");

        Name = name;
        // The base unit goes first. For example, base unit kg with additional units box and pallet
        // gives the list [kg, box, pallet].
        allUnits = new List<UnitOfMeasurement>(baseUnit.AsArray().Concat(additionalUnits).ToArray());
    }

    public virtual string Name
    {
        get { return name; }
        set
        {
            Check.Require(!string.IsNullOrEmpty(value), "El nombre no puede ser vacío");
            
            name = value;
        }
    }

    /// <summary>
    /// SingleOrDefault returns null when no base unit is present, as after the parameterless
    /// constructor. It throws if more than one base unit is present.
    /// </summary>
    public virtual UnitOfMeasurement BaseUnit => allUnits.SingleOrDefault(x => x.IsBase);

    public virtual void SetAdditionalUnits(IEnumerable<UnitOfMeasurement> newAdditionalUnits)
    {
        Check.Require(newAdditionalUnits.All(x => !x.IsBase), "Las unidades adicionales no pueden ser base");

        // The base unit is read before the list is cleared, because BaseUnit searches the same
        // list that Clear empties.
        UnitOfMeasurement baseUnit = BaseUnit;

        allUnits.Clear();

        baseUnit.AsArray().Concat(newAdditionalUnits)
                .Each(allUnits.Add);
    }

    public virtual IEnumerable<UnitOfMeasurement> GetAdditionalUnits()
    {
        return allUnits.Skip(1).ToArray();
    }

    public virtual IEnumerable<UnitOfMeasurement> GetAllUnits()
    {
        return allUnits.ToArray();
    }

    public virtual UnitOfMeasurement GetUnit(int unitId)
    {
        // Throws if no unit has this id, or if more than one does.
        return allUnits.Single(x => x.Id == unitId);
    }

    public override string ToString() => $"Sistema de Medida/{Id}: {Name}";
}
