/*
 * Checks that the digital-menu category table has the category-name column plus the two
 * digital-menu name and text columns, reporting each missing one.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.DigitalMenuItemCategories
{
    public class DigitalMenuCategoryExtraInfoColumnValidator:IColumnsValidator<DigitalMenuCategoryExtraInfoRow>
    {
        #region Implementation of IColumnsValidator<in TRow>

        public bool Validate(DataTable table, List<string> errors)
        {
            List<string> newSetErrors = new List<string>();
            if (!table.Columns.Contains(DigitalMenuCategoryExtraInfoColumn.CATEGORY_NAME))
            {
                newSetErrors.Add("La lista de categorias en carta digital debe incluir la columna {0}".F(DigitalMenuCategoryExtraInfoColumn.CATEGORY_NAME));
            }
            // These two column names are literal strings, not DigitalMenuCategoryExtraInfoColumn
            // constants like the first check, so changing those constants leaves them as they are.
            if (!table.Columns.Contains("Nombre en carta digital"))
            {
                newSetErrors.Add("La lista de categorias en la carta digital debe incluir la columna {0}".F("Nombre en carta digital"));
            }
            if (!table.Columns.Contains("Texto en carta digital"))
            {
                newSetErrors.Add("La lista de categorias en la carta digital debe incluir la columna {0}".F("Texto en carta digital"));
            }

            // Problems are appended for the caller; the result is true only when none were found.
            errors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }

        #endregion
    }
}
