/*
 * Imports systems of measurement from rows that each name a system and one unit, where exactly one
 * row per system marks the base unit. All rows are validated before anything is written. Each
 * group is then synced against the non-deleted system of that name, or a new one, and the session
 * is flushed after every group. An exception in a later group therefore leaves earlier groups
 * already flushed.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using static CALVILIO.Common.Extensions.CollectionExtensions;
using static CALVILIO.Common.Extensions.StringExtensions;
using static System.String;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class SystemOfMeasurementImporter : IImporter
{
    private readonly ISystemOfMeasurementRepository repository;

    public SystemOfMeasurementImporter(ISystemOfMeasurementRepository repository)
        => this.repository = repository;

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        var systemsOfMeasurement = data.GetSystemsOfMeasurement();
        AssertExistsBaseUnits(systemsOfMeasurement);

        systemsOfMeasurement.GroupBy(x => x.Name).Each(group =>
        {
            SyncSystemOfMeasurement(group.Key, group);
            UnitOfWork.CurrentSession.Flush();
        });
    }

    /// <summary>
    /// Throws if any system has no base unit or more than one. The missing-base check runs first,
    /// so a file with both problems reports only the systems that lack a base unit.
    /// </summary>
    private void AssertExistsBaseUnits(IEnumerable<SystemOfMeasurementRow> rows)
    {
        var groupedByName = rows.GroupBy(x => x.Name);
        var namesWithoutBase = groupedByName.Where(g => !g.Any(x => x.IsBaseUnit));
        if (namesWithoutBase.Any())
        {
            var names = namesWithoutBase.Select(x => x.Key).ToArray();
            throw new ArgumentException($"Los siguientes sistemas de unidades no tienen unidad base: {Join(",", names)}");
        }

        var multipleBase = groupedByName.Where(g => g.Count(x => x.IsBaseUnit) > 1).ToArray();
        if (multipleBase.Any())
        {
            var names = multipleBase.Select(x => x.Key).ToArray();
            throw new ArgumentException($"Los siguientes sistemas de unidades tienen más de una unidad base cuando sólo pueden tener una: {Join(",", names)}");
        }
    }

    private void SyncSystemOfMeasurement(string name, IEnumerable<SystemOfMeasurementRow> rows)
    {
        // Single cannot throw here because AssertExistsBaseUnits already ensured exactly one base
        // row per group.
        var baseUnitRow = rows.Single(x => x.IsBaseUnit);
        var additionalUnitRows = rows.Where(x => !x.IsBaseUnit).ToArray();

        var som = UnitOfWork.CurrentSession.Query<SystemOfMeasurement>()
                    .FirstOrDefault(x => x.Name == name && x.DeletionDate == null)
                ?? new SystemOfMeasurement(name, UnitOfMeasurement.Base(baseUnitRow.Unit));

        som.Name = name;
        som.BaseUnit.Name = baseUnitRow.Unit;

        // Removals and additions go into this separate list and only reach the system through
        // SetAdditionalUnits at the end.
        var additionalUnits = som.GetAdditionalUnits().ToList();

        // The loop iterates a second list because it removes items from additionalUnits. Names
        // match case-insensitively. A stored unit missing from the rows is dropped only when the
        // repository says it can be deleted; otherwise it is kept.
        foreach (var unit in additionalUnits.ToList())
        {
            var relatedRow = additionalUnitRows.SingleOrDefault(x => x.Unit.Equals(unit.Name, StringComparison.InvariantCultureIgnoreCase));
            if (relatedRow == null)
            {
                if (repository.UnitCanBeDeleted(unit.Id))
                    additionalUnits.Remove(unit);
            }
            else
            {
                // A changed conversion factor is rejected once the unit has movements, while a
                // change in the casing of the name alone is still applied.
                if (unit.UnitToBaseFactor != relatedRow.UnitFactor && repository.UnitIsUsedInMovements(unit.Id))
                    throw new ArgumentException($"No se puede actualizar el factor de conversión de la unidad {unit.Name} porque tiene movimientos asociados");
                unit.Name = relatedRow.Unit;
                // A non-base row without a factor makes Value throw here.
                unit.UnitToBaseFactor = relatedRow.UnitFactor!.Value;
            }
        }

        // A row whose unit matches no remaining unit, ignoring case, becomes a new additional
        // unit.
        foreach (var toAdd in additionalUnitRows.Where(x => !additionalUnits.Any(existing => existing.Name.Equals(x.Unit, StringComparison.InvariantCultureIgnoreCase))))
            additionalUnits.Add(UnitOfMeasurement.Additional(toAdd.Unit, toAdd.UnitFactor!.Value));

        // Units end up in the order of the file rows. Kept units absent from the rows get index -1
        // and sort first; for example, rows g and mg plus a kept undeletable lb give lb, g, mg.
        var orderedNames = additionalUnitRows.Select(x => x.Unit).ToArray();
        som.SetAdditionalUnits(additionalUnits.OrderBy(unit => Array.IndexOf(orderedNames, unit.Name)));

        UnitOfWork.CurrentSession.Save(som);
    }
}
