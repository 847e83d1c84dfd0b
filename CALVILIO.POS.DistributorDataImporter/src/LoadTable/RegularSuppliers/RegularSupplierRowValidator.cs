/*
 * Rejects a regular-supplier row whose supplier or product name is null or empty, adding one
 * message for each missing field tagged with RowIndex. Both checks always run, so a row missing
 * both produces two messages, and the result is true only when neither fired.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.RegularSuppliers
{
    public class RegularSupplierRowValidator : IRowValidator<RegularSupplierRow>
    {
        public bool Validate(RegularSupplierRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmptySupplier(row, errors);
            NonEmptyProduct(row, errors);

            allErrors.AddRange(errors);
            return !errors.Any();
        }

        private static void NonEmptyProduct(RegularSupplierRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.ProductName))
                errors.Add($"El Proveedor Habitual de la fila {row.RowIndex} no contiene un producto.".F());
        }

        private static void NonEmptySupplier(RegularSupplierRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.SupplierName))
                errors.Add($"El Proveedor Habitual de la fila {row.RowIndex} no contiene un proveedor.".F());
        }
    }
}
