/*
 * Lists each regular supplier link as one row of the "Proveedores Habituales" table: the
 * supplier's fiscal name, then the product name.
 */
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class RegularSupplierExporter : ITableExporter
{
  private readonly IRegularSupplierRepository repository;

  public RegularSupplierExporter(IRegularSupplierRepository repository)
  {
    this.repository = repository;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    DataTable table = CreateTable();

    foreach (var regularSupplier in repository.FindAll())
    {
      // Supplier comes before product here, matching the column order in CreateTable, because
      // Rows.Add fills columns by position.
      var row = new List<object>
      {
        regularSupplier.Supplier.FiscalName,
        regularSupplier.Product.Name
      };
      table.Rows.Add(row.ToArray());
    }

    return table;
  }
  
  private static DataTable CreateTable()
  {
    var table = new DataTable("Proveedores Habituales")
    {
      Columns =
      {
        "Proveedor",
        "Producto"
      }
    };

    return table;
  }
}
