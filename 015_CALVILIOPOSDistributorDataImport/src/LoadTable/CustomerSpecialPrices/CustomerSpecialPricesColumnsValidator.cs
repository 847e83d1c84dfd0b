using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using System.Data;
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.CustomerSpecialPrices
{
    /// <summary>
    /// Requires the format, customer and three price columns, and the prices must be numeric.
    /// </summary>
    public class CustomerSpecialPricesColumnsValidator : IColumnsValidator<CustomerSpecialPriceRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var newSetErrors = new List<string>();
            if (!table.Columns.Contains(CustomerSpecialPriceRow.Columns.SaleFormat))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre del formato");
            }
            if (!table.Columns.Contains(CustomerSpecialPriceRow.Columns.Customer))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre del cliente");
            }
            if (!table.Columns.Contains(CustomerSpecialPriceRow.Columns.Main))
            {
                newSetErrors.Add("El fichero no contiene una columna con el precio");
            }
            // This indexes the column without checking that it exists first, unlike the cost price
            // validator.
            if (!table.Columns[CustomerSpecialPriceRow.Columns.Main].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna '{0}' debe contener valores numéricos".F(CustomerSpecialPriceRow.Columns.Main));
            }
            if (!table.Columns.Contains(CustomerSpecialPriceRow.Columns.Addin))
            {
                newSetErrors.Add("El fichero no contiene una columna con el precio añadido");
            }
            if (!table.Columns[CustomerSpecialPriceRow.Columns.Addin].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna '{0}' debe contener valores numéricos".F(CustomerSpecialPriceRow.Columns.Addin));
            }
            if (!table.Columns.Contains(CustomerSpecialPriceRow.Columns.MenuItem))
            {
                newSetErrors.Add("El fichero no contiene una columna con el precio de menú");
            }
            if (!table.Columns[CustomerSpecialPriceRow.Columns.MenuItem].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna '{0}' debe contener valores numéricos".F(CustomerSpecialPriceRow.Columns.MenuItem));
            }
            
            errors.AddRange(newSetErrors);
            // Errors are appended to the shared list, and the result reflects only this call's
            // errors.
            return newSetErrors.Count == 0;
        }
    }
}
