/*
 * Builds the "Productos" table, with one row per sale format, sorted by family name, then product
 * name, then the base format first, then the format name. Only a base-format row carries
 * product-level data, such as allergens, tags, barcodes, cost, VAT, stock and data sheet text; the
 * product's other formats leave those cells blank or "No" and carry their own name and ratio. Two
 * flags decide which columns exist: the size-and-color flag and the sale-formats flag. CreateTable
 * and the row-building loop both read these flags and the same ordered price-list list, so row
 * values line up with columns by position.
 */
using System.Data;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class ProductExporter : ITableExporter
{
  private readonly IPriceListRepository priceListRepository;
  private readonly ISaleFormatRepository saleFormatRepository;
  private readonly IProductDataSheetRepository dataSheetRepository;
  private readonly LicenseContainer licenseContainer;

  public ProductExporter(IPriceListRepository priceListRepository, ISaleFormatRepository saleFormatRepository, IProductDataSheetRepository dataSheetRepository, LicenseContainer licenseContainer)
  {
    this.priceListRepository = priceListRepository;
    this.saleFormatRepository = saleFormatRepository;
    this.dataSheetRepository = dataSheetRepository;
    this.licenseContainer = licenseContainer;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    // Sorting by Id fixes the order of the price lists. CreateTable adds price columns in this
    // order and the row loop adds prices in this order, so each price lands under its own list's
    // columns.
    var priceLists = priceListRepository.FindAll().OrderBy(x => x.Id).ToList();
    // Descending on IsBase puts true before false, so a product's base format is the first of its
    // rows and the product-level data appears at the top of each group.
    var saleFormats = saleFormatRepository.FindAll().OrderBy(x => x.Product.Family.Name).ThenBy(x => x.Product.Name).ThenByDescending(x => x.IsBase).ThenBy(x => x.Name).ToList();
    // A Lite license turns off the size and color columns even when the module is enabled in
    // settings. This one flag is given to CreateTable and also guards the row values, so the
    // column count and the value count stay equal.
    bool exportSizeAndColor = settings.EnableSizeAndColorModule && licenseContainer.LicenseType != LicenseType.Lite;

    DataTable products = CreateTable(priceLists, settings.EnableSaleFormatsModule, exportSizeAndColor);
    foreach (var saleFormat in saleFormats)
    {
      // The data sheet is looked up only for the base format. Other formats get an empty "Texto
      // Ficha" cell.
      ProductDataSheet? dataSheet = saleFormat.IsBase ? dataSheetRepository.FindByProduct(saleFormat.Product.Id) : null;

      // The values must follow CreateTable's column order exactly, because Rows.Add with an array
      // assigns them by position. A base format's "Formato" cell is empty, so only non-base rows
      // name their format.
      var row = new List<object>
      {
        saleFormat.Product.Family.Name,
        saleFormat.Product.CategorySummary,
        saleFormat.IsBase? string.Join(", ", saleFormat.Product.Allergens.Select(x => x.Name).ToArray()) : "",
        saleFormat.IsBase? string.Join(", ", saleFormat.Product.Tags.Select(x => x.Name).ToArray()) : "",
        saleFormat.Product.Name,
        (saleFormat.IsBase ? "" : saleFormat.Name)
      };

      // These two values fill the "Tallas" and "Colores" columns, which CreateTable adds only
      // under the same flag.
      if (exportSizeAndColor)
      {
        row.AddRange(new[]
        {
          saleFormat.IsBase ? string.Join(", ", saleFormat.Product.Sizes.Select(x => x.Name).ToArray()) : "",
          saleFormat.IsBase ? string.Join(", ", saleFormat.Product.Colors.Select(x => x.Name).ToArray()) : ""
        });
      }

      // Ratio is null for the base format. Purchase VAT and purchase unit are set only when a base
      // product's origin is Purchase. "Unidad de Medida" needs the product to be a Product with a
      // non-null StockUnit. Non-base rows always report "No" for stock control and for sale by
      // weight.
      row.AddRange(new object?[]
      {
        saleFormat.IsBase? null : (decimal?)saleFormat.Ratio,
        saleFormat.IsBase? string.Join(", ", saleFormat.Product.GetRegularBarcodes().Select(x => x.Value).ToArray()) : "",
        saleFormat.IsBase? saleFormat.Product.PriceLookUpCode : "",
        saleFormat.IsBase? (decimal?)saleFormat.Product.AvgCostPrice : null,
        saleFormat.IsBase? saleFormat.Product.Vat.VatPercentage : null,
        saleFormat.IsBase && saleFormat.Product.Origin == ProductOrigin.Purchase? saleFormat.Product.PurchaseVat.VatPercentage : null,
        (saleFormat.IsBase && saleFormat.Product.Origin == ProductOrigin.Purchase)? saleFormat.Product.PurchaseUnit.Name : null,
        (saleFormat.IsBase && saleFormat.Product.StockControlMode == StockControlMode.Yes ? "Sí" : "No"),
        (saleFormat.IsBase && saleFormat.Product.Is<Product>() && saleFormat.Product.As<Product>().StockUnit != null) ? saleFormat.Product.As<Product>().StockUnit.Name : null,
        (saleFormat.SaleableAsMain ? "Sí" : "No"),
        (saleFormat.SaleableAsAddin ? "Sí" : "No"),
        (saleFormat.IsBase && saleFormat.Product.IsSoldByWeight) ? "Sí" : "No",
        saleFormat.Style.BackColor.ToHtmlColor(),
        saleFormat.Style.Text,
        "",
        saleFormat.IsBase? saleFormat.Product.PreparationType.Name : "",
        saleFormat.IsBase? saleFormat.Product.PreparationOrder.Name : "",
        saleFormat.PreparationTimeInMinutes,
        saleFormat.PreparationTimeWarningMinutes,
        saleFormat.DocumentText,
        saleFormat.PreparationText,
        dataSheet != null ? dataSheet.Text : "",
        ""
      });

      // Per price list, each row gets a main price (PP), an add-in price (PA) and, when sale
      // formats are enabled, a menu-item price (PM). For example, two lists with the module on
      // give 6 price cells, and 4 with it off.
      foreach (PriceList priceList in priceLists)
      {
        row.Add(GetPrice(priceList, saleFormat, SaleFormatRole.Main));
        row.Add(GetPrice(priceList, saleFormat, SaleFormatRole.Addin));

        if (settings.EnableSaleFormatsModule)
        {
          row.Add(GetPrice(priceList, saleFormat, SaleFormatRole.MenuItem));
        }
      }
      products.Rows.Add(row.ToArray());
    }

    return products;
  }

  /// <summary>
  /// Checks HasPrice before reading, so a format with no price for that role gives null and leaves
  /// the nullable decimal cell empty.
  /// </summary>
  private static decimal? GetPrice(PriceList priceList, SaleFormat saleFormat, SaleFormatRole role)
  {
    if (priceList.HasPrice(saleFormat.Id, role))
    {
      return priceList.GetPrice(saleFormat.Id, role);
    }
    else
    {
      return null;
    }
  }

  /// <summary>
  /// Lays out the fixed columns, then the optional size and color pair, then the price columns for
  /// each list. Only "Producto", "Vendible Principal", "Vendible Añadido", "Texto Documento" and
  /// "Texto Comanda" reject DBNull.
  /// </summary>
  private static DataTable CreateTable(IEnumerable<PriceList> priceLists, bool exportMenuPrices, bool exportSizeAndColor)
  {
    var table = new DataTable("Productos");

    table.Columns.Add("Familia", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Categorías", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Alérgenos", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Etiquetas", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Producto", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Formato", typeof(string)).AllowDBNull = true;

    if (exportSizeAndColor)
    {
      table.Columns.Add("Tallas", typeof(string)).AllowDBNull = true;
      table.Columns.Add("Colores", typeof(string)).AllowDBNull = true;
    }

    table.Columns.Add("Ratio", typeof(decimal)).AllowDBNull = true;
    table.Columns.Add("Código Barras", typeof(string)).AllowDBNull = true;
    table.Columns.Add("PLU", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Precio Coste", typeof(decimal)).AllowDBNull = true;
    table.Columns.Add("% Impuesto", typeof(decimal)).AllowDBNull = true;
    table.Columns.Add("% Impuesto Compra", typeof(decimal)).AllowDBNull = true;
    table.Columns.Add("Unidad de Compra", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Control Stock", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Unidad de Medida", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Vendible Principal", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Vendible Añadido", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Venta Peso", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Color", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Texto Botón", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Imagen", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Tipo de Preparación", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Orden de Preparación", typeof(string)).AllowDBNull = true;
    // The two preparation-time columns are typed int, so the row values from
    // PreparationTimeInMinutes and PreparationTimeWarningMinutes must convert to int.
    table.Columns.Add("Tiempo Preparación (minutos)", typeof(int)).AllowDBNull = true;
    table.Columns.Add("Tiempo Preaviso (minutos)", typeof(int)).AllowDBNull = true;
    table.Columns.Add("Texto Documento", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Texto Comanda", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Texto Ficha", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Imagen Ficha", typeof(string)).AllowDBNull = true;

    foreach (PriceList priceList in priceLists)
    {
      // Price column names are a role prefix plus the list name. DataTable column names must be
      // unique, so two lists with the same name make Columns.Add throw.
      table.Columns.Add("PP " + priceList.Name, typeof(decimal)).AllowDBNull = true;
      table.Columns.Add("PA " + priceList.Name, typeof(decimal)).AllowDBNull = true;

      if (exportMenuPrices)
      {
        table.Columns.Add("PM " + priceList.Name, typeof(decimal)).AllowDBNull = true;
      }
    }

    return table;
  }
}
