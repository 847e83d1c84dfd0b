/*
 * Defines a contract for building one exportable DataTable from server settings, wrapped in Maybe
 * so it may be absent.
 */
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public interface ITableExporter
{
    Maybe<System.Data.DataTable> GetTableToExport(ServerSettings settings);
}
