/*
 * Validates a recipe being edited and returns every problem as a notification message. The cycle
 * check walks each ingredient's stored recipe tree through the product repository and reports
 * ingredients that lead back to the parent product or to a product already on the current path.
 * The ingredient check flags lines without a product, products used on more than one line, and
 * quantities that are not positive. Both checks append to one shared list, so cycle messages come
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class ValidateRecipeHandler : AutoCommitMessageHandler<ValidateRecipeRequest>
    {
        private readonly IProductRepository repository;

        public ValidateRecipeHandler(IProductRepository repository)
        {
            this.repository = repository;
        }


        protected override AbstractMessage Process(ValidateRecipeRequest request)
        {
            var messages = new List<NotificationMessageDTO>();
            // Both checks run on every request: an early return inside the cycle check only ends
            // that check, and ValidateIngredients still runs afterwards.
            ValidateCyclicRecipe(request.Data, messages);
            ValidateIngredients(request.Data, messages);
            return new ValidateRecipeResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray(),
                }
            };
        }

        private static void ValidateIngredients(RecipeForEditionDTO recipe, ICollection<NotificationMessageDTO> messages)
        {
            for (int i = 0; i < recipe.RecipeItems.Length; i++)
            {
                ValidateIngredient(i, recipe.RecipeItems[i], recipe.RecipeItems, messages);
            }
        }

        private static void ValidateIngredient(int lineIndex, RecipeItemDTO recipeItem, IEnumerable<RecipeItemDTO> ingredients, ICollection<NotificationMessageDTO> messages)
        {
            string propertyPrefix = $"RecipeItems[{lineIndex}]";
            // An id of 0 means no product was chosen, and such a line skips the duplicate check.
            if (recipeItem.Ingredient.Id == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = propertyPrefix + ".Ingredient",
                    MessageText = Localize.Text(Msg.MSG_LINE_MUST_HAVE_A_PRODUCT),
                });
            }
            else
            {
                if (ingredients.Any(x => (x.Ingredient.Id == recipeItem.Ingredient.Id) && (x != recipeItem)))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = propertyPrefix + ".Ingredient",
                        MessageText = Localize.Text(Msg.MSG_DUPLICATED_INGREDIENT, recipeItem.Ingredient.Name),
                    });
                }
            }

            // The quantity check runs regardless of the product checks, so one line can collect
            // two messages.
            if (recipeItem.QuantityInSaleUnit <= 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = propertyPrefix + ".QuantityInSaleUnit",
                    MessageText = Localize.Text(Msg.MSG_INGREDIENT_MUST_HAVE_A_QUANTITY_GREATER_THAN_ZERO)
                });
            }
        }

        private void ValidateCyclicRecipe(RecipeForEditionDTO recipe, ICollection<NotificationMessageDTO> messages)
        {
            // This list only ever holds the parent id, so the check below catches a line whose
            // ingredient is the recipe's own product.
            var ancestors = new List<int>
            {
                recipe.ParentId,
            };

            for (int i = 0; i < recipe.RecipeItems.Length; i++)
            {
                RecipeItemDTO item = recipe.RecipeItems[i];

                if (ancestors.Contains(item.Ingredient.Id))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "RecipeItems[{0}]".FormatWith(i),
                        MessageText = Localize.Text(Msg.MSG_CYCLIC_DEPENDENCY, string.Join(", ", ancestors.Select(x => x.ToString()).ToArray())),
                    });
                    // A direct self-reference stops the cycle check for all remaining lines.
                    return;
                }

                Product ingredient = repository.FindProductById(item.Ingredient.Id);

                // An ingredient id the repository cannot find ends the cycle check for this line
                // and for all later lines.
                if (ingredient == null)
                    return;

                // The path starts as [parent, ingredient] and grows as the recursion goes deeper
                // into stored recipes.
                SearchCyclicRecipeErrors(ingredient, new List<int> { recipe.ParentId, ingredient.Id }, messages, i);
            }
        }

        private static void SearchCyclicRecipeErrors(Product product, IEnumerable<int> path, ICollection<NotificationMessageDTO> messages, int itemIndex)
        {
            // Only products whose origin is a recipe have stored ingredients to follow; any other
            // product ends the branch.
            if (!product.Origin.IsRecipe())
                return;

            foreach (RecipeItem recipeItem in product.Recipe)
            {
                // Example: parent 7 uses ingredient 3, whose stored recipe contains 7. The path
                // [7, 3] contains 7, so the message lists "7, 3" against the line's index.
                if (path.Contains(recipeItem.Product.Id))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "RecipeItems[{0}]".FormatWith(itemIndex),
                        MessageText = Localize.Text(Msg.MSG_CYCLIC_DEPENDENCY, string.Join(", ", path.Select(x => x.ToString()).ToArray())),
                    });
                    // This return ends only the current level, so outer levels go on with their
                    // siblings and one line can receive several cycle messages.
                    return;
                }

                // Concat gives each branch its own path, so siblings don't see each other's ids.
                // Because any repeated id on a branch stops the descent, a cycle in stored recipes
                // cannot recurse forever.
                SearchCyclicRecipeErrors(recipeItem.Product, path.Concat(new List<int> { recipeItem.Product.Id }), messages, itemIndex);
            }
        }
    }
}
