/*
 * Flattens every regular supplier's references into the "Referencias de Proveedor" table. Each row
 * holds the supplier's fiscal name, the product name, the reference's unit and the reference code.
 * A regular supplier with no references adds no rows.
 */
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class SupplierReferenceExporter : ITableExporter
{
  private readonly IRegularSupplierRepository regularSupplierRepository;

  public SupplierReferenceExporter(IRegularSupplierRepository regularSupplierRepository)
  {
    this.regularSupplierRepository = regularSupplierRepository;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    DataTable table = CreateTable();

    foreach (RegularSupplier regularSupplier in regularSupplierRepository.FindAll())
    {
      // A supplier-product pair with references for several units produces one row per reference.
      // The supplier and product names repeat on each of those rows.
      regularSupplier.GetReferences().Each(r =>
      {
        var row = new List<object>
        {
          regularSupplier.Supplier.FiscalName,
          regularSupplier.Product.Name,
          r.Unit.Name,
          r.Reference
        };
        table.Rows.Add(row.ToArray());
      });
    }

    return table;
  }

  private static DataTable CreateTable()
  {
    var table = new DataTable("Referencias de Proveedor")
    {
      Columns =
      {
        "Proveedor",
        "Producto",
        "Unidad",
        "Referencia"
      }
    };

    return table;
  }
}
