/*
 * Checks that a colour sheet's DataTable has the name and value columns defined by ColorColumn.
 * Each missing column gets a message built with the F format extension that names that column.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Colors
{
    /// <summary>
    /// Requires the colour name and value columns.
    /// </summary>
    public class ColorColumnValidator : IColumnsValidator<ColorRow>
    {
        #region Implementation of IColumnsValidator<in ColorRow>

        public bool Validate(DataTable table, List<string> errors)
        {
            List<string> newSetErrors = new List<string>();
            if (!table.Columns.Contains(ColorColumn.NAME))
            {
                newSetErrors.Add("La lista de colores debe incluir la columna {0}.".F(ColorColumn.NAME));
            }
            if (!table.Columns.Contains(ColorColumn.VALUE))
            {
                newSetErrors.Add("La lista de colores debe incluir la columna {0}.".F(ColorColumn.VALUE));
            }

            errors.AddRange(newSetErrors);
            // Success means this call found nothing new. With both columns missing, two messages
            // are appended and false is returned.
            return !newSetErrors.Any();
        }

        #endregion
    }
}
