/*
 * Requires the Producto, Proveedor, Unidad and Referencia columns in a supplier-reference table.
 * Each check runs regardless of the others, so a table missing two of them gets two messages at
 * once. The messages reach the caller's list only after all checks, and Validate returns false if
 * any were found.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SupplierReferences
{
    public class SupplierReferenceColumnsValidator : IColumnsValidator<SupplierReferenceRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            // Messages are collected separately so the return value reflects only this table, not
            // errors already in the shared list.
            var localErrors = new List<string>();

            if (!table.Columns.Contains("Producto"))
            {
                localErrors.Add("La lista de referencias de proveedor debe incluir la columna {0}".F("Producto"));
            }

            if (!table.Columns.Contains("Proveedor"))
            {
                localErrors.Add("La lista de referencias de proveedor debe incluir la columna {0}".F("Proveedor"));
            }

            if (!table.Columns.Contains("Unidad"))
            {
                localErrors.Add("La lista de referencias de proveedor debe incluir la columna {0}".F("Unidad"));
            }

            if (!table.Columns.Contains("Referencia"))
            {
                localErrors.Add("La lista de referencias de proveedor debe incluir la columna {0}".F("Referencia"));
            }

            errors.AddRange(localErrors);

            return !localErrors.Any();
        }
    }
}
