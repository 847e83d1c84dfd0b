/*
 * Checks that the customer table has fiscal-name and CIF columns. The discount-percentage column
 * is optional, but when present it must be compatible with double. All problems are reported
 * together.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Customers
{
    public class CustomerColumnsValidator : IColumnsValidator<CustomerRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            List<string> newSetErrors = new List<string>();
            if (!table.Columns.Contains(CustomerColumn.FISCAL_NAME))
            {
                // Messages name the column through the same constant used to look it up.
                newSetErrors.Add("La lista de Clientes debe incluir la columna {0}.".F(CustomerColumn.FISCAL_NAME));
            }
            if (!table.Columns.Contains(CustomerColumn.CIF))
            {
                newSetErrors.Add("La lista de Clientes debe incluir la columna {0}.".F(CustomerColumn.CIF));
            }
            // Guarded by Contains, so a table without the discount column passes this check.
            if (table.Columns.Contains(CustomerColumn.DISCOUNT_PERCENTAGE) && !table.Columns[CustomerColumn.DISCOUNT_PERCENTAGE].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna {0} de la lista de Clientes debe contener valores numéricos.".F(CustomerColumn.DISCOUNT_PERCENTAGE));
            }

            errors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }
    }
}
