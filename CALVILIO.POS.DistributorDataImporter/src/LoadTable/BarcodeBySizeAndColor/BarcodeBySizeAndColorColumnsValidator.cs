/*
 * Checks that a barcode sheet loaded into a DataTable has the four columns named by
 * BarcodeBySizeAndColorColumn. Each missing column adds its own Spanish message, so a table
 * lacking all four yields four errors.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.BarcodeBySizeAndColor
{
    /// <summary>
    /// Requires the product, size, colour and barcode columns.
    /// </summary>
    public class BarcodeBySizeAndColorColumnsValidator : IColumnsValidator<BarcodeBySizeAndColorRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            List<string> newSetErrors = new List<string>();
            if (!table.Columns.Contains(BarcodeBySizeAndColorColumn.PRODUCT_NAME))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre del producto");
            }
            if (!table.Columns.Contains(BarcodeBySizeAndColorColumn.SIZE_NAME))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre de la talla");
            }
            if (!table.Columns.Contains(BarcodeBySizeAndColorColumn.COLOR_NAME))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre del color");
            }
            if (!table.Columns.Contains(BarcodeBySizeAndColorColumn.BARCODE))
            {
                newSetErrors.Add("El fichero no contiene una columna con el código de barras");
            }
            // Messages go into the caller's list, which may already hold errors from other
            // validators. The result counts only this call's errors, so an earlier error elsewhere
            // does not make this return false.
            errors.AddRange(newSetErrors);
            return newSetErrors.Count==0;
        }
    }
}
