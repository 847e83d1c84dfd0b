/*
 * Exports the size catalogue as the single-column "Tallas" table, one row per size name. When the
 * size-and-color module is disabled in settings, it returns an empty Maybe and builds no table.
 */
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Security;

namespace CALVILIO.POS.DistributorDataImporter.Export;

[NotInLite]
public class SizesExporter : ITableExporter
{
  private readonly ISizeRepository repository;

  public SizesExporter(ISizeRepository repository)
  {
    this.repository = repository;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    if (!settings.EnableSizeAndColorModule)
    {
      // This check comes before CreateTable, so with the module off no table is created at all.
      return Maybe<DataTable>.Empty;
    }

    DataTable table = CreateTable();

    foreach (var size in repository.FindAll())
    {
      var row = new List<object>
      {
        size.Name
      };
      table.Rows.Add(row.ToArray());
    }

    return table;
  }
  
  private static DataTable CreateTable()
  {
    var table = new DataTable("Tallas");

    table.Columns.Add("Nombre", typeof(string)).AllowDBNull = false;

    return table;
  }
}
