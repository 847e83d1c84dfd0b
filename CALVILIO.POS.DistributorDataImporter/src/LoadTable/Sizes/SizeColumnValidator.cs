/*
 * Requires a Nombre column in a size table. When it is missing, one message is appended to the
 * caller's list and Validate returns false, which stops TableLoader from reading any rows.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Sizes
{
    public class SizeColumnValidator : IColumnsValidator<SizeRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var localErrors = new List<string>();
            if (!table.Columns.Contains("Nombre"))
            {
                localErrors.Add("La lista de tallas debe incluir la columna {0}.".F("Nombre"));
            }


            errors.AddRange(localErrors);

            return !localErrors.Any();
        }        
    }
}
