/*
 * Checks that each supplier-reference row has a supplier, a product and a unit. All three checks
 * run, so one row can yield up to three messages. The validator keeps no state, so each row is
 * judged on its own and repeated references are not detected.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SupplierReferences
{
    public class SupplierReferenceRowValidator : IRowValidator<SupplierReferenceRow>
    {
        public bool Validate(SupplierReferenceRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            // The Referencia cell is not checked here, so a row with a blank reference still
            // passes.
            NonEmptySupplier(row, errors);
            NonEmptyProduct(row, errors);
            NonEmptyUnit(row, errors);

            // The result depends only on this row's own messages, so TableLoader skips just this
            // row.
            allErrors.AddRange(errors);

            return !errors.Any();
        }

        private void NonEmptySupplier(SupplierReferenceRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.SupplierName))
            {
                errors.Add("La fila {0} no contiene Proveedor".F(row.RowIndex));
            }
        }

        private void NonEmptyProduct(SupplierReferenceRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.ProductName))
            {
                errors.Add("La fila {0} no contiene Producto".F(row.RowIndex));
            }
        }
        private void NonEmptyUnit(SupplierReferenceRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.Unit))
            {
                errors.Add("La fila {0} no contiene Unidad de Medida".F(row.RowIndex));
            }
        }
    }
}
