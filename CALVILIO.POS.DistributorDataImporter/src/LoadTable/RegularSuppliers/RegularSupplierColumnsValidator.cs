/*
 * Requires the regular-suppliers table to have both the Proveedor and Producto columns, checking
 * no other column. Each missing one is reported separately, and the result is true only when both
 * exist.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.RegularSuppliers
{
    public class RegularSupplierColumnsValidator : IColumnsValidator<RegularSupplierRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var columnErrors = new List<string>();

            if (!table.Columns.Contains("Proveedor"))
            {
                columnErrors.Add("La lista de Proveedores Habituales debe incluir la columna Proveedor.");
            }
            if (!table.Columns.Contains("Producto"))
            {
                columnErrors.Add("La lista de Proveedores Habituales debe incluir la columna Producto.");
            }
            errors.AddRange(columnErrors);
            return !columnErrors.Any();
        }
    }
}
