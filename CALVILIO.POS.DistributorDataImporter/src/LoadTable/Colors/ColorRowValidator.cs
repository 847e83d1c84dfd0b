/*
 * Checks each color row. Its name must be present and must not repeat an earlier row's name, and a
 * non-empty value must parse as an HTML color. Every row's name is stored afterwards, even when
 * the row failed.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Drawing;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Colors
{
    public class ColorRowValidator : IRowValidator<ColorRow>
    {
        private readonly HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #region Implementation of IRowValidator<in ColorRow>

        public bool Validate(ColorRow row, List<string> allErrors)
        {
            List<string> newSetErrors = new List<string>();
            // Runs before the name is stored, so the first occurrence passes and each later one is
            // flagged. It scans every stored name with IsSqlEqualTo rather than using the set's
            // own lookup.
            Unique(ColorColumn.NAME, row.Name, names, newSetErrors);
            NonEmpty(ColorColumn.NAME, row.Name, row.RowIndex, newSetErrors);
            ValidateColor(row.Value, newSetErrors, row.RowIndex);
            names.Add(row.Name);

            allErrors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }

        #endregion

        /// <summary>
        /// An empty or null value is allowed. A value such as '#FF0000' parses; anything
        /// ColorTranslator.FromHtml throws on is reported together with its row.
        /// </summary>
        private void ValidateColor(string rowValue, ICollection<string> errors, int rowIndex)
        {
            try
            {
                if (!string.IsNullOrEmpty(rowValue))
                {
                    ColorTranslator.FromHtml(rowValue);
                
                }
            }
            catch
            {
                errors.Add("En los colores la fila {0} contiene el valor '{1}' que es inválido".F(rowIndex, rowValue));
            }
        }

        private static void Unique(string property, string value, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(value)))
            {
                errors.Add("En los colores {0} '{1}' se encuentra repetido".F(property, value));
            }
        }

        private static void NonEmpty(string property, string value, int rowIndex, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(value))
            {
                errors.Add("En los colores la fila {0} contiene un color sin {1}".F(rowIndex, property));
            }
        }
    }
}
