/*
 * Checks that a purchase-conditions table contains all nine required columns, each looked up by
 * its exact name, and adds one Spanish message for every missing column. Only presence is tested
 * here; no column type is checked. Messages are gathered in a local list and appended to the
 * caller's list together, and the method returns true only when nothing was missing.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PurchaseConditions
{
    public class PurchaseConditionColumnsValidator : IColumnsValidator<PurchaseConditionRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var columnErrors = new List<string>();

            if (!table.Columns.Contains("Producto"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Producto'");
            }
            if (!table.Columns.Contains("Proveedor"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Proveedor'");
            }
            if (!table.Columns.Contains("Almacén"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Almacén'");
            }
            if (!table.Columns.Contains("Unidad"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Unidad'");
            }
            // Desde and Hasta only have to exist here. Whether each row holds a usable date is
            // left to PurchaseConditionRowValidator, which rejects rows whose FromDate or ToDate
            // has no value.
            if (!table.Columns.Contains("Desde"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Desde'");
            }
            if (!table.Columns.Contains("Hasta"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Hasta'");
            }
            if (!table.Columns.Contains("Precio"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Precio'");
            }
            if (!table.Columns.Contains("Dto %"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Dto %'");
            }
            if (!table.Columns.Contains("Dto €"))
            {
                columnErrors.Add("La lista de Condiciones Comerciales debe incluir la columna 'Dto €'");
            }

            errors.AddRange(columnErrors);
            return !columnErrors.Any();
        }
    }
}
