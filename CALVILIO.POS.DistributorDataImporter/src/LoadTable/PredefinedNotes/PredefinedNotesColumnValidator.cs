/*
 * Checks the preparation notes table header. The Texto column must exist, and the optional
 * Prioridad column, when present, must pass IsTypeCompatibleWith<double>. Each failure adds its
 * own message to the caller's list, and the result is true only when this table added none.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PredefinedNotes;

/// <summary>
/// Validates predefined notes table columns
/// </summary>
public class PredefinedNotesColumnValidator : IColumnsValidator<PredefinedNotesRow>
{
    /// <inheritdoc/>
    public bool Validate(DataTable table, List<string> errors)
    {
        var currentErrors = new List<string>();

        if (!table.Columns.Contains("Texto"))
        {
            currentErrors.Add("La lista de notas de preparación debe incluir la columna {0}.".F("Texto"));
        }

        if (table.Columns.Contains("Prioridad") && !table.Columns["Prioridad"]!.IsTypeCompatibleWith<double>())
        {
            currentErrors.Add("La columna {0} de la lista de notas de preparación debe contener valores numéricos.".F("Prioridad"));
        }

        errors.AddRange(currentErrors);
        return !currentErrors.Any();
    }
}
