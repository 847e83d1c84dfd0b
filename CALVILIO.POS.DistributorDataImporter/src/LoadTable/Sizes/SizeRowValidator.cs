/*
 * Rejects size rows that have a blank name or a name seen on an earlier row. Names are remembered
 * across calls, so duplicates are found over the whole table.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Sizes
{
    public class SizeRowValidator : IRowValidator<SizeRow>
    {
        /// <summary>
        /// Holds the names from every row validated so far. It is never cleared, so it spans every
        /// Load made with the same loader.
        /// </summary>
        private readonly HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool Validate(SizeRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            if (string.IsNullOrEmpty(row.Name))
            {
                errors.Add("En tallas la fila {0} contiene una talla sin nombre".F(row.RowIndex));
            }

            if(names.Any(x => x.IsSqlEqualTo(row.Name)))
            {
                errors.Add("La talla '{0}' se encuentra repetida".F(row.Name));
            }

            names.Add(row.Name);

            allErrors.AddRange(errors);

            return !errors.Any();
        }
    }
}
