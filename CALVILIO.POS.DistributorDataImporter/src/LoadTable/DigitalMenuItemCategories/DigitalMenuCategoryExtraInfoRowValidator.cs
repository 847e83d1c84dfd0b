/*
 * Checks each digital-menu category row: the category name must be present and must not repeat an
 * earlier row's name. Each row's name is stored after its checks, even when the row failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.DigitalMenuItemCategories
{
    public class DigitalMenuCategoryExtraInfoRowValidator:IRowValidator<DigitalMenuCategoryExtraInfoRow>
    {
        readonly HashSet<string> digitalMenuCategoryNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        #region Implementation of IRowValidator<in TRow>

        public bool Validate(DigitalMenuCategoryExtraInfoRow row, List<string> allErrors)
        {
            var newSetErrors = new List<string>();

            NonEmptyCategoryName(row, newSetErrors);

            // Checked before storing, so the first occurrence passes and each later one is
            // flagged.
            UniqueCategoryName(row, digitalMenuCategoryNames, newSetErrors);
            digitalMenuCategoryNames.Add(row.CategoryName);

            // Messages are gathered locally, then appended; the result is true only when this row
            // added none.
            allErrors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }

        private void UniqueCategoryName(DigitalMenuCategoryExtraInfoRow row, HashSet<string> allValues, List<string> errors)
        {
            // Scans every stored name with IsSqlEqualTo rather than using the set's ignore-case
            // lookup.
            if (allValues.Any(x=>x.IsSqlEqualTo(row.CategoryName)))
            {
                errors.Add("El nombre de categoría '{0}' se encuentra repetido en la carta digital".F(row.CategoryName));
            }
        }

        private void NonEmptyCategoryName(DigitalMenuCategoryExtraInfoRow row, List<string> errors)
        {
            if (string.IsNullOrEmpty(row.CategoryName))
            {
                errors.Add("La fila {0} contiene una categoría de carta digital sin nombre de categoría".F(row.RowIndex));
            }
        }


        #endregion

    }
}
