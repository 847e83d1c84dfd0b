/*
 * Validates preparation note rows. Each text must be non-empty and must not repeat an earlier
 * row's text, the priority must not be negative, and the color must be valid. Texts already seen
 * are kept in an instance set, so one instance must handle a whole table in order and must not be
 * reused across imports. All messages for a row are collected before the result is returned.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PredefinedNotes;

/// <summary>
/// Validates a predefined note <see cref="PredefinedNotesRow"/>
/// </summary>
public class PredefinedNotestRowValidator : IRowValidator<PredefinedNotesRow>
{
    /// <inheritdoc/>
    public bool Validate(PredefinedNotesRow row, List<string> allErrors)
    {
        var currentErrors = new List<string>();

        NonEmpty("Texto", row.Text, row.RowIndex, currentErrors);
        // This runs before the text is recorded, so the row is not compared with itself.
        Unique("Texto", row.Text, texts, currentErrors);
        texts.Add(row.Text);
            
        ValidatePriority(row, currentErrors);
        ValidateColor(row, currentErrors);

        allErrors.AddRange(currentErrors);
        return !currentErrors.Any();
    }

    private readonly HashSet<string> texts = new (StringComparer.OrdinalIgnoreCase);
        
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
            errors.Add("La fila {0} contiene una nota de preparación sin {1}".F(rowIndex, property));
        }
    }

    private static void ValidatePriority(PredefinedNotesRow row, ICollection<string> errors)
    {
        // A missing priority is null and passes; only values below zero fail.
        if (row.Priority is < 0)
        {
            errors.Add($"La prioridad '{row.Text}' debe ser mayor o igual que cero");
        }
    }
        
    private static void ValidateColor(PredefinedNotesRow row, ICollection<string> errors)
    {
        if (!row.HasValidColor)
        {
            errors.Add($"El color de '{row.Text}' no tiene un formato válido");
        }
    }
        
}
