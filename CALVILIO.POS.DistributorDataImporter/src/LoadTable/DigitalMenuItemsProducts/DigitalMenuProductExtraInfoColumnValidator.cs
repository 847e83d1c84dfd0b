/*
 * Checks that a digital menu product table has all three required header columns before any of its
 * rows are read. Each missing column adds its own message, so a table missing all three gets three
 * messages. The messages are gathered locally and then appended to the caller's list. The result
 * is true only when this table added none.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.DigitalMenuItemsProducts;

/// <summary>
/// Validates digital menu products table columns
/// </summary>
public class DigitalMenuProductExtraInfoColumnValidator : IColumnsValidator<DigitalMenuProductExtraInfoRow>
{
    /// <inheritdoc/>
    public bool Validate(DataTable table, List<string> errors)
    {
        var currentErrors = new List<string>();

        if (!table.Columns.Contains("Nombre producto"))
        {
            currentErrors.Add("La lista de productos en carta digital debe incluir la columna {0}".F("Nombre producto"));
        }

        if (!table.Columns.Contains("Nombre en carta digital"))
        {
            currentErrors.Add("La lista de productos en la carta digital debe incluir la columna {0}".F("Nombre en carta digital"));
        }

        if (!table.Columns.Contains("Texto en carta digital"))
        {
            currentErrors.Add("La lista de productos en la carta digital debe incluir la columna {0}".F("Texto en carta digital"));
        }

        errors.AddRange(currentErrors);
        return !currentErrors.Any();
    }
}
