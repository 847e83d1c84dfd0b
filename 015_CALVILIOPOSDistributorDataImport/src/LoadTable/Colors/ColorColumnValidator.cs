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
            if (!table.Columns.Contains(ColorRow.Columns.Name))
            {
                newSetErrors.Add("La lista de colores debe incluir la columna {0}.".F(ColorRow.Columns.Name));
            }
            if (!table.Columns.Contains(ColorRow.Columns.Value))
            {
                newSetErrors.Add("La lista de colores debe incluir la columna {0}.".F(ColorRow.Columns.Value));
            }

            errors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }

        #endregion
    }
}
