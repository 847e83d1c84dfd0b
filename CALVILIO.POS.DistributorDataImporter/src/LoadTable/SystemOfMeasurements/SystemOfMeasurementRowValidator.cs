/*
 * Validates unit-of-measure rows in table order. A row with no conversion factor is a base unit
 * that names a system, and a row with a factor is a derived unit. Base-unit names must be unique
 * among base units, unit names must be unique across all rows, and derived units need a factor
 * above zero. Both sets persist between calls, so duplicates are found over the whole table.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SystemOfMeasurements
{
    public class SystemOfMeasurementRowValidator : IRowValidator<SystemOfMeasurementRow>
    {
        /// <summary>
        /// Holds the base-unit names seen so far. A new base row is checked against them with
        /// IsSqlEqualTo, not with the set's case-insensitive comparer.
        /// </summary>
        private readonly HashSet<string> systemNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds unit names from every row, base or derived. For example, rows (Peso, kg, blank)
        /// then (Volumen, kg, 2) report kg as repeated.
        /// </summary>
        private readonly HashSet<string> unitNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool Validate(SystemOfMeasurementRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmptyName(row, errors);
            if (row.IsBaseUnit)
            {
                UniqueName(row, systemNames, errors);                
            }

            NonEmptyUnit(row, errors);
            UniqueUnit(row, unitNames, errors);
            ValidateUnitFactor(row, errors);
            // Only base-unit names are added, so derived units never make a base unit look repeated.
            if (row.IsBaseUnit) systemNames.Add(row.Name);
            unitNames.Add(row.Unit);            
            
            allErrors.AddRange(errors);
            return !errors.Any();
        }

        private static void UniqueName(SystemOfMeasurementRow row, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(row.Name)))
            {
                errors.Add("El sistema de medida '{0}' se encuentra repetido".F(row.Name));
            }
        }

        private static void ValidateUnitFactor(SystemOfMeasurementRow row, ICollection<string> errors)
        {
            // Base units carry no factor by definition, since IsBaseUnit is true exactly when
            // UnitFactor is null.
            if (row.IsBaseUnit) return;

            // A factor of 0 or -1 adds a message, while 0.5 passes.
            if (!row.UnitFactor.HasValue || row.UnitFactor.Value <= 0)
            {
                errors.Add(("La unidad '{0}' del sistema de unidades '{1}' no tiene un factor de conversión" +
                    " mayor que cero").F(row.Unit, row.Name));
            }

        }

        private static void UniqueUnit(SystemOfMeasurementRow row, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(row.Unit)))
            {
                errors.Add("La unidad '{0}' del sistema '{1}' se encuentra repetido".F(row.Unit, row.Name));
            }
        }

        private static void NonEmptyName(SystemOfMeasurementRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.Name))
            {
                errors.Add("La fila {0} contiene un sistema de unidades sin nombre".F(row.RowIndex));
            }
        }

        private static void NonEmptyUnit(SystemOfMeasurementRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.Unit))
            {
                errors.Add("La fila {0} contiene una unidad sin nombre".F(row.RowIndex));
            }
        }
    }
}
