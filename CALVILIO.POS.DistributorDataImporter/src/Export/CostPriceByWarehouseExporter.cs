/*
 * Exports cost prices for products whose cost is kept per warehouse, with one row per product and
 * warehouse. Sale formats are fetched, recipes and menus are dropped, and the rest are sorted by
 * family, product, base-first and format name. Only base formats produce rows, so a product with
 * no base format is skipped, and rows follow family and then product order.
 */
using CALVILIO.POS.Domain.Repositories;
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class CostPriceByWarehouseExporter : ITableExporter
{
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IWarehouseRepository warehouseRepository;

    public CostPriceByWarehouseExporter(ISaleFormatRepository saleFormatRepository,
        IWarehouseRepository warehouseRepository)
    {
        this.saleFormatRepository = saleFormatRepository;
        this.warehouseRepository = warehouseRepository;
    }

    public Maybe<DataTable> GetTableToExport(ServerSettings settings)
    {
        // The descending sort on IsBase puts a product's base format ahead of its other formats.
        // Only base formats are used below, so the ordering mainly settles the row order of the
        // output.
        var allSaleFormats = saleFormatRepository.FindAll()
            .Where(x => !x.Product.Origin.IsRecipe()
                        && !x.Product.IsMenu
                        && x.Product.CostPriceMode == CostPriceMode.ByWarehouse)
            .OrderBy(x => x.Product.Family.Name)
            .ThenBy(x => x.Product.Name)
            .ThenByDescending(x => x.IsBase)
            .ThenBy(x => x.Name).ToList();
        // Warehouses are loaded once and reused for every product; with no warehouses the table
        // stays empty.
        var warehouses = warehouseRepository.FindAll();

        var table = CreateTable();
        foreach (var format in allSaleFormats)
        {
            if (format.IsBase)
                AddProduct(warehouses, format, table);
        }
        return table;
    }

    /// <summary>
    /// Writes one row per warehouse for the format's product, in column order: product, warehouse,
    /// cost. For example, two warehouses and three base formats give six rows.
    /// </summary>
    private static void AddProduct(IEnumerable<Warehouse> warehouses, SaleFormat format, DataTable table)
    {
        foreach (var warehouse in warehouses)
        {
            var values = new List<object>
            {
                format.Product.Name,
                warehouse.Name,
                // Este importador se creó para importar los nuevos costes, de tal manera que al importar se va a sustituir el coste
                // por el que figure en la BD. Por este motivo utilizo el coste sin considerar el atributo de incluir ingredientes
                format.Product.GetCostPrice(warehouse.Id)
            };
            table.Rows.Add(values.ToArray());
        }
    }

    private static DataTable CreateTable()
    {
        var table = new DataTable("Precios de Coste");

        table.Columns.Add("Producto", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Almacén", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Precio Coste", typeof(decimal)).AllowDBNull = false;

        return table;
    }
}
