/*
 * Checks that a sale-center table has a Nombre column before any of its rows are read. A missing
 * column adds one message to the shared error list and makes Validate return false.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SaleCenters
{
    public class SaleCenterColumnsValidator : IColumnsValidator<SaleCenterRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var localErrors = new List<string>();
            if (!table.Columns.Contains("Nombre"))
            {
                localErrors.Add("La lista de centros de venta debe incuir la columna {0}".F("Nombre"));
            }

            errors.AddRange(localErrors);

            return !localErrors.Any();
        }
    }
}
