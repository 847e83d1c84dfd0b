/*
 * Validates payment method rows one at a time and collects every message for a row instead of
 * stopping at the first. Names seen so far live in an instance set, so duplicate detection covers
 * all rows given to the same instance; PaymentMethodLoader creates its validator once, in its
 * constructor. Besides the name rules, each row is checked for a non-negative priority, a valid
 * color, and two flag combinations that involve tips, the cash balance and refund vouchers.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PaymentMethods;

/// <summary>
/// Validates a payment method <see cref="PaymentMethodRow"/>
/// </summary>
public class PaymentMethodRowValidator : IRowValidator<PaymentMethodRow>
{
    /// <inheritdoc/>
    public bool Validate(PaymentMethodRow row, List<string> allErrors)
    {
        var errors = new List<string>();
            
        NonEmpty("Nombre", row.Name, row.RowIndex, errors);
        // Checked before Add, so the current row is not counted against itself; an empty name is
        // still recorded.
        Unique("Nombre", row.Name, names, errors);
        names.Add(row.Name);
            
        ValidatePriority(row, errors);
        ValidateColor(row, errors);
        ValidateTip(row, errors);
        ValidateVoucher(row, errors);

        allErrors.AddRange(errors);
        return !errors.Any();
    }

    private readonly HashSet<string> names = new (StringComparer.OrdinalIgnoreCase);

    private void ValidateTip(PaymentMethodRow row, ICollection<string> errors)
    {
        // Null flags count as false, so the tip rule applies only when IncludeTipInBalance is
        // explicitly true, and it then needs both RegisterTip and IncludeInBalance to be true.
        if (!(row.IncludeTipInBalance ?? false))
        {
            return;
        }

        var registerTip = row.RegisterTip ?? false;
        var includeInBalance = row.IncludeInBalance ?? false;

        if (!registerTip || !includeInBalance)
        {
            errors.Add("La forma de pago {0} está marcada para incluir la propina en el arqueo de caja, pero para eso debe estar también marcada para realizar arqueo y para registrar propina.".F(row.Name));
        }
    }

    private void ValidateVoucher(PaymentMethodRow row, ICollection<string> errors)
    {
        var registerTip = row.RegisterTip ?? false;
        var isRefundVoucher = row.IsRefundVoucher ?? false;

        // Only the case where both flags are true fails; a null on either side counts as false.
        if (registerTip && isRefundVoucher)
        {
            errors.Add("La forma de pago {0} está marcada para registrar propina y como vale de devolución. Ambas opciones son incompatibles.".F(row.Name));
        }
    }

    private static void Unique(string property, string value, IEnumerable<string> allValues, ICollection<string> errors)
    {
        if (allValues.Any(x => x.IsSqlEqualTo(value)))
        {
            errors.Add("{0} '{1}' se encuentra repetido".F(property, value));
        }
    }

    private static void NonEmpty(string property, string value, int rowIndex, ICollection<string> errors)
    {
        if (String.IsNullOrEmpty(value))
        {
            errors.Add("La fila {0} contiene una forma de pago sin {1}".F(rowIndex, property));
        }
    }

    private static void ValidatePriority(PaymentMethodRow row, ICollection<string> errors)
    {
        // A null priority does not match the pattern, so an empty priority passes.
        if (row.Priority is < 0)
        {
            errors.Add($"La prioridad de '{row.Name}' debe ser mayor o igual que cero");
        }
    }

    private static void ValidateColor(PaymentMethodRow row, ICollection<string> errors)
    {
        if (!row.HasValidColor)
        {
            errors.Add($"El color de '{row.Name}' no tiene un formato válido");
        }
    }
}
