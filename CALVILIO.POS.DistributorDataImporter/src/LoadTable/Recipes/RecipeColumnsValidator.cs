/*
 * Checks that a recipe table has its five required columns and that Cantidad and Merma % pass the
 * numeric type test. Each check adds its own message, so one table can report several, and the
 * method returns true only when none was added.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Recipes
{
    public class RecipeColumnsValidator : IColumnsValidator<RecipeRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var columnErrors = new List<string>();

            if (!table.Columns.Contains("Producto"))
                columnErrors.Add($"Las recetas deben incluir la columna {"Producto"}".F());
            if (!table.Columns.Contains("Ingrediente"))
                columnErrors.Add($"Las recetas deben incluir la columna {"Ingrediente"}".F());
            if (!table.Columns.Contains("Cantidad"))
                columnErrors.Add($"Las recetas deben incluir la columna {"Cantidad"}".F());
            if (!table.Columns.Contains("Unidad Fabricada"))
                columnErrors.Add($"Las recetas deben incluir la columna {"Unidad Fabricada"}".F());
            if (!table.Columns.Contains("Merma %"))
                columnErrors.Add($"Las recetas deben incluir la columna {"Merma %"}".F());
            // The type tests are guarded by Contains, so a missing Cantidad or Merma % column
            // produces only the missing-column message, not a second numeric one.
            if (table.Columns.Contains("Cantidad") && !table.Columns["Cantidad"]!.IsTypeCompatibleWith<double>())
                columnErrors.Add($"La columna '{"Cantidad"}' de la receta debe contener valores numéricos".F());
            if (table.Columns.Contains("Merma %") && !table.Columns["Merma %"]!.IsTypeCompatibleWith<double>())
                columnErrors.Add($"La columna '{"Merma %"}' de la receta debe contener valores numéricos".F());

            errors.AddRange(columnErrors);
            return !columnErrors.Any();
        }
    }
}
