using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Customers
{
    /// <summary>
    /// Fiscal name and CIF are required columns, while the discount column is optional.
    /// </summary>
    public class CustomerColumnsValidator : IColumnsValidator<CustomerRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            List<string> newSetErrors = new List<string>();
            if (!table.Columns.Contains(CustomerRow.Columns.FiscalName))
            {
                newSetErrors.Add("La lista de Clientes debe incluir la columna {0}.".F(CustomerRow.Columns.FiscalName));
            }
            if (!table.Columns.Contains(CustomerRow.Columns.Cif))
            {
                newSetErrors.Add("La lista de Clientes debe incluir la columna {0}.".F(CustomerRow.Columns.Cif));
            }
            // The discount type is checked only when the column exists, so a sheet without
            // discounts still passes.
            if (table.Columns.Contains(CustomerRow.Columns.DiscountPercentage) && !table.Columns[CustomerRow.Columns.DiscountPercentage].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La columna {0} de la lista de Clientes debe contener valores numéricos.".F(CustomerRow.Columns.DiscountPercentage));
            }

            errors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }
    }
}
