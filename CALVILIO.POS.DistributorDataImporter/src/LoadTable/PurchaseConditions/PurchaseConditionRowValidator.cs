/*
 * Checks one purchase-condition row per call and returns true only when every check passes. Each
 * check adds at most one Spanish message tagged with the row's RowIndex to a local list. All the
 * messages are copied to the caller's list at the end, so one row can report several problems.
 * Product, supplier, unit and both dates must be present, and the percentage discount must lie
 * between 0 and 100. Price and cash discount are rejected only when they are negative.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PurchaseConditions
{
    public class PurchaseConditionRowValidator : IRowValidator<PurchaseConditionRow>
    {
        public bool Validate(PurchaseConditionRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmptySupplier(row, errors);
            NonEmptyProduct(row, errors);
            NonEmptyUnit(row, errors);
            NonEmptyPercentageDiscount(row, errors);
            NonEmptyPrice(row, errors);
            NonEmptyCurrencyDiscount(row, errors);
            NonEmptyFromDate(row, errors);
            NonEmptyToDate(row, errors);

            allErrors.AddRange(errors);
            return !errors.Any();
        }

        private static void NonEmptyProduct(PurchaseConditionRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.ProductName))
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} no contiene un producto.".F());
        }

        private static void NonEmptySupplier(PurchaseConditionRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.SupplierName))
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} no contiene un proveedor.".F());
        }

        private static void NonEmptyUnit(PurchaseConditionRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.Unit))
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} no contiene una Unidad.".F());
        }

        private static void NonEmptyPercentageDiscount(PurchaseConditionRow row, List<string> errors)
        {
            const int maxPercentage= 100;
            // Both bounds are inclusive: 0 and 100 pass, while -1 or 101 add a message.
            if (row.DiscountPercentage < 0 || row.DiscountPercentage > maxPercentage)
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} no contiene un Dto % entre 0 y 100.".F());
        }

        private static void NonEmptyPrice(PurchaseConditionRow row, List<string> errors)
        {
            // The relational pattern lets zero pass, so only a value below zero is reported. If
            // Price is a nullable type, a missing value also passes, because the pattern never
            // matches null.
            if (row.Price is < 0)
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} no contiene un Precio mayor que 0".F());
        }

        private static void NonEmptyCurrencyDiscount(PurchaseConditionRow row, List<string> errors)
        {
            if (row.CashDiscount is < 0)
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} no contiene un descuento mayor que 0".F());
        }

        private static void NonEmptyFromDate(PurchaseConditionRow row, List<string> errors)
        {
            // Only whether a value is present is tested here; FromDate and ToDate are not compared
            // with each other.
            if (!row.FromDate.HasValue)
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} de Condiciones comerciales no contiene una fecha Desde valida".F());
        }

        private static void NonEmptyToDate(PurchaseConditionRow row, List<string> errors)
        {
            if (!row.ToDate.HasValue)
                errors.Add($"La Condición Comercial de la fila {row.RowIndex} de Condiciones comerciales no contiene una fecha Hasta valida".F());
        }
    }
}
