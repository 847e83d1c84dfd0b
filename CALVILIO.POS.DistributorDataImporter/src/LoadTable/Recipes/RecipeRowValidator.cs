/*
 * Validates one recipe row. Product and ingredient names must not be empty, the quantity must be
 * present and above zero, and a shrink percentage, when given, must lie between 0 and 100. Every
 * check runs and their messages are appended to the caller's list together, and the result is true
 * only when none was produced.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Recipes
{
    public class RecipeRowValidator : IRowValidator<RecipeRow>
    {
        public bool Validate(RecipeRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmptyProduct(row, errors);
            NonEmptyIngredient(row, errors);
            ValidateQuantity(row, errors);
            ValidateShrinkPercentage(row, errors);

            allErrors.AddRange(errors);
            return !errors.Any();
        }

        private static void ValidateQuantity(RecipeRow row, ICollection<string> errors)
        {
            // A missing quantity and a zero quantity fail alike: null and 0 are rejected, while
            // 0.5 passes.
            if (!row.Quantity.HasValue || row.Quantity.Value <= 0)
                errors.Add("El ingrediente '{0}' del producto '{1}' no tiene una cantidad mayor que cero".F(row.Ingredient, row.Product));
        }

        private static void ValidateShrinkPercentage(RecipeRow row, ICollection<string> errors)
        {
            // Merma is optional for each row, so no value means no message, unlike Quantity. Both
            // 0 and 100 are accepted.
            if (!row.ShrinkPercentage.HasValue)
                return;

            if (row.ShrinkPercentage.Value < 0 || row.ShrinkPercentage.Value > 100)
                errors.Add("El ingrediente '{0}' del producto '{1}' no tiene un porcentage de merma válido entre el 0% y 100%".F(row.Ingredient, row.Product));
        }

        private static void NonEmptyProduct(RecipeRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.Product))
                errors.Add($"La fila {row.RowIndex} de la receta contiene un producto sin nombre".F());
        }

        private static void NonEmptyIngredient(RecipeRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.Ingredient))
                errors.Add($"La fila {row.RowIndex} de la receta contiene un ingrediente sin nombre".F());
        }
    }
}
