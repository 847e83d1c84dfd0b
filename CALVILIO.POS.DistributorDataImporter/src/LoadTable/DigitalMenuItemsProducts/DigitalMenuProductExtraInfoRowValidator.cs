/*
 * Checks each digital menu product row for a product name that is not empty and has not appeared
 * in an earlier row. Names already seen are kept in an instance set, so all rows of a table must
 * go through one instance in table order, and each table needs a fresh instance.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.DigitalMenuItemsProducts;

/// <summary>
/// Validates a digital menu product <see cref="DigitalMenuProductExtraInfoRow"/>
/// </summary>
public class DigitalMenuProductExtraInfoRowValidator : IRowValidator<DigitalMenuProductExtraInfoRow>
{
    /// <inheritdoc/>
    public bool Validate(DigitalMenuProductExtraInfoRow row, List<string> allErrors)
    {
        var currentErrors = new List<string>();

        NonEmptyPorductName(row, currentErrors);
        // This runs before the name is recorded, so a row is never compared with itself: of two
        // 'Agua' rows, only the second is reported.
        UniqueProductName(row, digitalMenuProductNames, currentErrors);
        digitalMenuProductNames.Add(row.ProductName);

        allErrors.AddRange(currentErrors);
        return !currentErrors.Any();
    }


    private readonly HashSet<string> digitalMenuProductNames = new(StringComparer.OrdinalIgnoreCase);

    private void UniqueProductName(DigitalMenuProductExtraInfoRow row, HashSet<string> allValues, List<string> errors)
    {
        if (allValues.Any(x => x.IsSqlEqualTo(row.ProductName)))
        {
            errors.Add("El nombre del producto '{0}' se encuentra repetido en la carta digital.".F(row.ProductName));
        }
    }

    private void NonEmptyPorductName(DigitalMenuProductExtraInfoRow row, List<string> errors)
    {
        if (String.IsNullOrEmpty(row.ProductName))
        {
            errors.Add("La fila {0} contiene un producto de carta digital sin nombre de producto".F(row.RowIndex));
        }
    }
}
