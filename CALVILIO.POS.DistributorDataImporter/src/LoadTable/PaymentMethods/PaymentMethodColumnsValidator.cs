/*
 * Checks the payment method table header. The Nombre column must exist, and the Prioridad column
 * is optional but, when present, must pass IsTypeCompatibleWith<double>. Messages are appended to
 * the caller's list, and the result is true only when neither check failed.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PaymentMethods;

/// <summary>
/// Validates payment method table columns
/// </summary>
public class PaymentMethodColumnsValidator : IColumnsValidator<PaymentMethodRow>
{
    /// <inheritdoc/>
    public bool Validate(DataTable table, List<string> errors)
    {
        var currentErrors = new List<string>();

        if (!table.Columns.Contains("Nombre"))
        {
            currentErrors.Add("La lista de Formas de Pago debe incluir la columna {0}.".F("Nombre"));
        }

        if (table.Columns.Contains("Prioridad") && !table.Columns["Prioridad"]!.IsTypeCompatibleWith<double>())
        {
            currentErrors.Add("La columna {0} de la lista de Formas de Pago debe contener valores numéricos.".F("Prioridad"));
        }

        errors.AddRange(currentErrors);
        return !currentErrors.Any();
    }
}
