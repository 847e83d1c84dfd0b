/*
 * Checks the column layout of a customer special price sheet held in a DataTable. The sale format
 * and customer name columns need only exist, while MAIN, ADDIN and MENUITEM are each checked for
 * presence and then for a column type that IsTypeCompatibleWith<double> accepts. Every check runs
 * regardless of earlier failures, so all problems are collected in one pass.
 */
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
            // Sale format and customer name are only required to exist; their column types are not
            // examined.
            if (!table.Columns.Contains(CustomerSpecialPriceColumn.SALEFORMAT_NAME))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre del formato");
            }
            if (!table.Columns.Contains(CustomerSpecialPriceColumn.CUSTOMER_NAME))
            {
                newSetErrors.Add("El fichero no contiene una columna con el nombre del cliente");
            }
            // Each price column can produce two separate messages, one when it is missing and one
            // when its type is not numeric, so a text-typed MAIN column yields only the type
            // message.
            if (!table.Columns.Contains(CustomerSpecialPriceColumn.MAIN))
            {
                newSetErrors.Add("El fichero no contiene una columna con el precio");
            }
            // This indexes the column without checking that it exists first, unlike the cost price
            // validator.
            if (!table.Columns[CustomerSpecialPriceColumn.MAIN].IsTypeCompatibleWith<double>())
            {
                // The type message names the column through the F format extension, whereas the
                // missing-column messages are fixed texts.
                newSetErrors.Add("La columna '{0}' debe contener valores numéricos".F(CustomerSpecialPriceColumn.MAIN));
            }
            if (!table.Columns.Contains(CustomerSpecialPriceColumn.ADDIN))
            {
                newSetErrors.Add("El fichero no contiene una columna con el precio añadido");
            }
            if (!table.Columns[CustomerSpecialPriceColumn.ADDIN].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna '{0}' debe contener valores numéricos".F(CustomerSpecialPriceColumn.ADDIN));
            }
            if (!table.Columns.Contains(CustomerSpecialPriceColumn.MENUITEM))
            {
                newSetErrors.Add("El fichero no contiene una columna con el precio de menú");
            }
            if (!table.Columns[CustomerSpecialPriceColumn.MENUITEM].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna '{0}' debe contener valores numéricos".F(CustomerSpecialPriceColumn.MENUITEM));
            }
            
            errors.AddRange(newSetErrors);
            // Errors are appended to the shared list, and the result reflects only this call's
            // errors.
            return newSetErrors.Count == 0;
        }
    }
}
