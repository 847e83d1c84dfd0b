/*
 * Flattens every product that has a recipe into an "Escandallo" table with one row per ingredient,
 * so a product with an empty recipe adds no rows. CreateTable fixes the column order, and each row
 * array built in GetTableToExport must match it position by position.
 */
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

/// <summary>
/// Builds one row per recipe ingredient, so a product whose recipe has three ingredients gives
/// three rows.
/// </summary>
public class RecipeExporter : ITableExporter
{
  private readonly IProductRepository repository;

  public RecipeExporter(IProductRepository repository)
  {
    this.repository = repository;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    DataTable table = CreateTable();

    foreach (var product in repository.FindAllWithRecipe())
    {
      foreach (var item in product.Recipe)
      {
        // A RecipeAuto product gets an empty string for the manufactured unit instead of its
        // ProductionUnit name. The shrink rate is scaled to a percent, so 0.05 is stored as 5.
        var row = new List<object>
        {
          product.Name,
          product.Recipe.Unit.Name,
          product.Origin == ProductOrigin.RecipeAuto ? "" : product.ProductionUnit.Name,
          item.Product.Name,
          item.QuantityInSaleUnits,
          item.ShrinkRate * 100
        };
        table.Rows.Add(row.ToArray());
      }
    }

    return table;
  }

  private static DataTable CreateTable()
  {
    var table = new DataTable("Escandallo");

    table.Columns.Add("Producto", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Unidad Receta", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Unidad Fabricada", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Ingrediente", typeof(string)).AllowDBNull = false;
    // Quantity and shrink are typed decimal columns rather than pre-formatted text, and only
    // shrink accepts null.
    table.Columns.Add("Cantidad", typeof(decimal)).AllowDBNull = false;
    table.Columns.Add("Merma %", typeof(decimal)).AllowDBNull = true;

    return table;
  }
}
