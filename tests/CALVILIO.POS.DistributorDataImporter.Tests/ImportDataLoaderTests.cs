/*
 * Builds distributor sheets as DataTables, writes each one to xlsx bytes through ExcelGateway, and
 * reads the bytes back with ImportDataLoader. The table loaders are resolved from a Castle kernel.
 * The tests then check rows, prices, families, price lists, units of measurement and the Spanish
 * error messages the loader collects for bad rows or missing columns.
 */
using System.Data;
using System.IO;
using System.Linq;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.DistributorDataImporter.Import;
using CALVILIO.POS.DistributorDataImporter.LoadTable;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Infrastructure.ExcelIntegration.Impl;
using Xunit;

namespace CALVILIO.POS.DistributorDataImporter.Tests;

/// <summary>
/// Reads a distributor workbook (written with the project's own Excel gateway) into the import
/// model through ImportDataLoader and the table loaders, as the server does before importing.
/// </summary>
public class ImportDataLoaderTests
{
    /// <summary>
    /// The sheet becomes a workbook under a random temp file name. The loader sees only the
    /// returned bytes.
    /// </summary>
    private static DataToImport Load(DataTable sheet)
    {
        var excel = new ExcelGateway(new FileSystem());
        var bytes = excel.AddTableAndGetBytes(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx"), sheet);

        // Registered as the server's DimpInstaller does: every table loader, transient.
        IKernel kernel = new DefaultKernel();
        // Reflection finds every concrete ITableLoader in the loaders' assembly, so a loader added
        // there is picked up without changing this test.
        typeof(ITableLoader).Assembly.GetTypes()
            .Where(x => !x.IsAbstract && typeof(ITableLoader).IsAssignableFrom(x)).ToList()
            .ForEach(x => kernel.Register(Component.For(x).LifeStyle.Transient));

        // The loader takes the gateway and the kernel, and resolves from the kernel the table
        // loaders it needs.
        return new ImportDataLoader(excel, kernel).Load(bytes);
    }

    /// <summary>
    /// Builds a products sheet with family, categories, product and colour as text columns, plus
    /// decimal columns PP Bar and PA Bar. Per the assertions below, the text after the prefix names
    /// the price list Bar; PP gives the main price and PA the addin price.
    /// </summary>
    private static DataTable Products(params object[][] rows)
    {
        var table = new DataTable(ProductColumn.TABLE_NAME);
        table.Columns.Add(ProductColumn.FAMILY);
        table.Columns.Add(ProductColumn.CATEGORIES);
        table.Columns.Add(ProductColumn.PRODUCT);
        table.Columns.Add(ProductColumn.COLOR);
        table.Columns.Add("PP Bar", typeof(decimal));
        table.Columns.Add("PA Bar", typeof(decimal));
        // Row values must follow the column order: family, categories, product, colour, PP price,
        // PA price.
        foreach (var row in rows) table.Rows.Add(row);
        return table;
    }

    [Fact]
    public void Products_sheet_is_read_into_product_rows_with_their_prices()
    {
        // Cola's categories come as one comma-separated cell and are expected split into two. Agua
        // has no addin price.
        var data = Load(Products(
            new object[] { "Bebidas", "Refrescos, Frías", "Cola", "FF0000", 2.5m, 1m },
            new object[] { "Bebidas", "Refrescos", "Agua", "", 1.2m, null }));

        Assert.False(data.HasErrors, string.Join("\n", data.GetAllErrors()));
        var products = data.GetProducts().ToArray();
        // Products keep the order of their sheet rows.
        Assert.Equal(new[] { "Cola", "Agua" }, products.Select(x => x.ProductName));
        Assert.Equal(new[] { "Refrescos", "Frías" }, products[0].Categories);
        Assert.True(products[0].IsBaseFormat);
        var colaPrice = products[0].Prices.Single();
        Assert.Equal("Bar", colaPrice.PriceListName);
        Assert.Equal(2.5m, colaPrice.MainPrice);
        Assert.Equal(1m, colaPrice.AddinPrice);
        // An empty PA cell gives a null addin price, not zero.
        Assert.Null(products[1].Prices.Single().AddinPrice);
        Assert.Equal(new[] { "Bebidas" }, data.GetFamilies());
        Assert.Equal(new[] { "Bar" }, data.GetPriceLists());
    }

    [Fact]
    public void Invalid_rows_are_left_out_and_reported()
    {
        // The second Cola repeats the first, and Zumo has a negative price. Only the first Cola
        // survives.
        var data = Load(Products(
            new object[] { "Bebidas", "", "Cola", "", 2.5m, null },
            new object[] { "Bebidas", "", "Cola", "", 3m, null },
            new object[] { "Bebidas", "", "Zumo", "", -1m, null }));

        Assert.True(data.HasErrors);
        Assert.Equal(new[] { "Cola" }, data.GetProducts().Select(x => x.ProductName));
        // The messages are compared as exact text, so any change in wording breaks these
        // assertions.
        Assert.Contains("El formato 'Cola' se encuentra repetido", data.GetAllErrors());
        Assert.Contains("El precio de 'Zumo' en 'Bar' debe ser mayor o igual que cero", data.GetAllErrors());
    }

    [Fact]
    public void A_sheet_without_a_mandatory_column_loads_no_rows()
    {
        var sheet = Products(new object[] { "Bebidas", "", "Cola", "", 2.5m, null });
        // Removing Color leaves a sheet with valid rows but without a mandatory column.
        sheet.Columns.Remove(ProductColumn.COLOR);

        var data = Load(sheet);

        Assert.Empty(data.GetProducts());
        // The missing column is the only error: no rows are read and no row messages are added.
        Assert.Equal(new[] { "El fichero no contiene la columna Color" }, data.GetAllErrors());
    }

    [Fact]
    public void A_price_column_whose_header_ends_in_a_space_gives_its_price()
    {
        var sheet = Products(new object[] { "Bebidas", "", "Cola", "", 2.5m, 1m });
        // Trailing spaces in price headers must not stop the PP and PA columns from being matched.
        sheet.Columns["PP Bar"].ColumnName = "PP Bar ";
        sheet.Columns["PA Bar"].ColumnName = "PA Bar ";

        var data = Load(sheet);

        Assert.False(data.HasErrors, string.Join("\n", data.GetAllErrors()));
        Assert.Equal(2.5m, data.GetProducts().Single().Prices.Single().MainPrice);
    }

    [Fact]
    public void A_derived_unit_may_come_before_the_base_unit_of_its_system()
    {
        // A units sheet where g, with factor 0.001, comes before kg, which has no factor and so is
        // the base unit of Peso.
        var sheet = new DataTable("Unidades de medida");
        sheet.Columns.Add("Nombre");
        sheet.Columns.Add("Unidad");
        sheet.Columns.Add("Factor de Conversión", typeof(decimal));
        sheet.Rows.Add("Peso", "g", 0.001m);
        sheet.Rows.Add("Peso", "kg", null);

        var data = Load(sheet);

        Assert.False(data.HasErrors, string.Join("\n", data.GetAllErrors()));
        // Units keep their sheet order, with g first.
        Assert.Equal(new[] { "g", "kg" }, data.GetSystemsOfMeasurement().Select(x => x.Unit));
    }
}
