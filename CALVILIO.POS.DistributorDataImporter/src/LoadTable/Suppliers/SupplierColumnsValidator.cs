/*
 * Requires the Nombre Comercial, Nombre Fiscal and CIF columns in a supplier table. Each missing
 * column adds its own message, so a table holding only CIF gets two. A false result makes
 * TableLoader skip every row.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Suppliers
{
    public class SupplierColumnsValidator : IColumnsValidator<SupplierRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var localErrors = new List<string>();

            if (!table.Columns.Contains("Nombre Comercial"))
            {
                localErrors.Add("La lista de proveedores debe incluir la columna {0}".F("Nombre Comercial"));
            }

            if (!table.Columns.Contains("Nombre Fiscal"))
            {
                localErrors.Add("La lista de proveedores debe incluir la columna {0}".F("Nombre Fiscal"));
            }

            if (!table.Columns.Contains("CIF"))
            {
                localErrors.Add("La lista de proveedores debe incluir la columna {0}".F("CIF"));
            }

            // Messages are appended only after all checks, so the caller's list receives them
            // together and in column order.
            errors.AddRange(localErrors);

            return !localErrors.Any();
        }
    }
}
