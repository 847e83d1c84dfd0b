/*
 * Requires a Nombre column in a user table. When the optional Prioridad column is present, it must
 * also pass IsTypeCompatibleWith<double>, and a table without Prioridad passes that check. Any
 * message makes Validate return false, so no user rows are read.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Users
{
    public class UserColumnsValidator : IColumnsValidator<UserRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var localErrors = new List<string>();

            if (!table.Columns.Contains("Nombre"))
            {
                localErrors.Add("La lista de usuarios debe incluir la columna {0}".F("Nombre"));
            }

            if (table.Columns.Contains("Prioridad") && !table.Columns["Prioridad"].IsTypeCompatibleWith<double>())
            {
                localErrors.Add("La columna {0} de la lista de Usuarios debe contener valores numéricos.".F("Prioridad"));
            }

            errors.AddRange(localErrors);

            return !localErrors.Any();
        }
    }
}
