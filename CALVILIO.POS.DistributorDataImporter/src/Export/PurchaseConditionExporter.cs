/*
 * Flattens each regular supplier's purchase conditions into the "Condiciones Comerciales" table,
 * one row per condition. It writes the product, the supplier fiscal name, the warehouse (empty
 * when there is none), the unit and the date range as dd/MM/yyyy. Price and discounts are written
 * as two-decimal text.
 */
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class PurchaseConditionExporter : ITableExporter
{
  private readonly IRegularSupplierRepository regularSupplierRepository;

  public PurchaseConditionExporter(IRegularSupplierRepository regularSupplierRepository)
  {
    this.regularSupplierRepository = regularSupplierRepository;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    DataTable table = CreateTable();

    foreach (RegularSupplier regularSupplier in regularSupplierRepository.FindAll())
    {
      // The discount rate is stored as a fraction and exported as a percentage: 0.125 × 100 gives
      // 12.5, written as "12.50". "F2" follows the current culture, so the decimal separator can
      // vary.
      regularSupplier.GetPurchaseConditions().Each(c =>
      {
        var row = new List<object>
        {
          regularSupplier.Product.Name,
          regularSupplier.Supplier.FiscalName,
          c.Warehouse?.Name ?? string.Empty,
          c.Unit.Name,
          c.FromDate.ToString("dd/MM/yyyy"),
          c.ToDate.ToString("dd/MM/yyyy"),
          Math.Round(c.Price, 2).ToString("F2"),
          Math.Round(c.DiscountRate * 100, 2).ToString("F2"),
          Math.Round(c.CashDiscount, 2).ToString("F2")
        };
        table.Rows.Add(row.ToArray());
      });
    }

    return table;
  }

  private static DataTable CreateTable()
  {
    // Columns added by name alone are string-typed, which is why every value in the row is already
    // text.
    var table = new DataTable("Condiciones Comerciales")
    {
      Columns =
      {
        "Producto",
        "Proveedor",
        "Almacén",
        "Unidad",
        "Desde",
        "Hasta",
        "Precio",
        "Dto %",
        "Dto €"
      }
    };

    return table;
  }
}
