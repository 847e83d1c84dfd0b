using System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class CustomQueryProvider
    {
        /// <summary>
        /// Reads every query file of the folder; a file that does not parse is logged and skipped.
        /// Only the queries for this installation type and its enabled modules are kept, with the
        /// columns of disabled modules removed, and the query permissions follow the kept queries.
        /// Runs inside a unit of work, because the permissions are saved.
        /// </summary>
        private void RefreshQueries()
        {
            var validQueries = new List<CustomQueryDTO>();
            foreach (var file in fileSystem.GetDirectoryFiles(QueriesPath, "*.xml"))
            {
                try
                {
                    var query = Parse(fileSystem.ReadAllText(file));
                    if (RequiredInstallationTypeIsEnabled(query) && RequiredModulesAreEnabled(query))
                    {
                        validQueries.Add(FilterQueryColumns(query, settings));
                    }
                }
                catch (Exception e)
                {
                    log.Warn(string.Format("No se ha podido cargar la consulta {0}", file), e);
                }
            }

            SetupPermissions(validQueries);
            queries = validQueries;
        }
    }
}
