/*
 * Checks that a units-of-measure table has the Nombre, Unidad and Factor de Conversión columns,
 * and that the factor column passes IsTypeCompatibleWith<double>. All checks run, so one table can
 * produce several messages, and any message stops its rows from being read.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SystemOfMeasurements
{
    public class SystemOfMeasurementColumnsValidator : IColumnsValidator<SystemOfMeasurementRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var localErrors = new List<string>();

            if (!table.Columns.Contains("Nombre"))
            {
                localErrors.Add("Las unidades de medida deben incluir la columna {0}".F("Nombre"));
            }

            if (!table.Columns.Contains("Unidad"))
            {
                localErrors.Add("Las unidades de medida deben incluir la columna {0}".F("Unidad"));
            }
            if (!table.Columns.Contains("Factor de Conversión"))
            {
                localErrors.Add("Las unidades de medida deben incluir la columna {0}".F("Factor de Conversión"));
            }            
            // The type check runs only when the column exists, so a missing factor column yields
            // just the missing-column message and not a type message as well.
            if (table.Columns.Contains("Factor de Conversión") && !table.Columns["Factor de Conversión"].IsTypeCompatibleWith<double>())
            {
                localErrors.Add("La columna '{0}' debe contener valores numéricos".F("Factor de Conversión"));
            }

            errors.AddRange(localErrors);

            return !localErrors.Any();
        }
    }
}
