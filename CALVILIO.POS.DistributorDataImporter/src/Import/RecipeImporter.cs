/*
 * Imports recipes, replacing each named product's ingredients with the rows given for it. Rows are
 * grouped by product. A group is rejected if the product is sold by size and colour, is a menu, or
 * mixes units across rows. The first row sets the product's origin, production unit and recipe
 * unit. Each ingredient is then added, the session flushed, and the recipe checked for cyclic
 * dependencies through ingredients that are themselves recipes.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import;
public class RecipeImporter : IImporter
{
    private readonly IProductLoader productLoader;
    private readonly ISystemOfMeasurementRepository somRepository;

    public RecipeImporter(IProductLoader productLoader, ISystemOfMeasurementRepository somRepository)
    {
        this.productLoader = productLoader;
        this.somRepository = somRepository;
    }

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        // All systems of measurement are loaded once and reused for every recipe's unit lookups.
        var soms = somRepository.FindAll();

        // Each group keyed by product name is one complete recipe for that product.
        data.GetRecipes().GroupBy(x => x.Product).Each(recipe =>
        {
            tracker.DescribeCurrentItemInProgress("Escandallo: {0}",recipe.Key);

            var productNamedEntity = productLoader.FindByName(recipe.Key)
                ?? throw new ArgumentException("No se puede crear la receta de '{0}' porque no existe el producto".F(recipe.Key));

            var product = UnitOfWork.CurrentSession.Get<ProductBase>(productNamedEntity.Id);
            product.Recipe.Clear();

            if (product.IsSoldBySizeAndColor)
            {
                throw new ArgumentException("El producto '{0}' no puede llevar asociada una receta porque se vende por talla y color".F(recipe.Key));
            }

            if (product.Is<Menu>())
            {
                throw new ArgumentException("El producto '{0}' es un menú y no puede llevar asociada una receta".F(recipe.Key));
            }

            // All rows must name the same production unit and the same recipe unit, because only
            // the first row's units are applied.
            if (recipe.Select(x => x.ProductionUnit).Distinct().Count() > 1)
            {
                throw new ArgumentException("La receta del producto '{0}' debe tener la misma unidad de fabricación en todos sus ingredientes".F(recipe.Key));
            }

            if (recipe.Select(x => x.RecipeUnit).Distinct().Count() > 1)
            {
                throw new ArgumentException("La receta del producto '{0}' debe tener la misma unidad de receta en todos sus ingredientes".F(recipe.Key));
            }

            // A production unit on the first row makes the recipe manual and its absence makes it
            // automatic. Cost prices are then kept in global mode.
            product.Origin = recipe.First().HasProductionUnit ? ProductOrigin.RecipeManual : ProductOrigin.RecipeAuto;
            ((IWithCostPrices)product).CostPriceMode = CostPriceMode.Global;
            product.As<Product>().ProductionUnit = GetProductionUnit(product.As<Product>(), recipe.First(), soms);
            product.Recipe.Unit = GetRecipeUnit(product.As<Product>(), recipe.First(), soms);
            recipe.Each(item =>
                    {
                        tracker.DescribeCurrentItemInProgress("Escandallo: {0}/{1}", item.Product, item.Ingredient);
                        var ingredientNamedEntity = productLoader.FindByName(item.Ingredient)
                            ?? throw new ArgumentException("No existe el ingrediente '{0}' para la receta de '{1}'".F(item.Ingredient, item.Product));

                        var ingredient = UnitOfWork.CurrentSession.Get<Product>(ingredientNamedEntity.Id);

                        // Shrink is given as a percentage and stored as a fraction, so 5 becomes
                        // 0.05; rows without one get 0.
                        product.Recipe.Add(ingredient, item.Quantity!.Value, item.HasShrinkPercentage ? item.ShrinkPercentage!.Value / 100 : 0);
                    });

            UnitOfWork.CurrentSession.Flush();

            ValidateCyclicRecipe(product);
        });
    }

    /// <summary>
    /// Null when the row gives no production unit; otherwise resolved against the stock unit's
    /// system.
    /// </summary>
    private UnitOfMeasurement? GetProductionUnit(Product product, RecipeRow recipe, IEnumerable<SystemOfMeasurement> soms)
    {
        if (!recipe.HasProductionUnit)
        {
            return null;
        }

        return GetUnitFromRecipeRow(product, recipe, soms, recipe.ProductionUnit!, "fabricación");
    }

    /// <summary>
    /// Falls back in order: the row's recipe unit, the unit already on the recipe, then the base
    /// unit of the system containing the stock unit.
    /// </summary>
    private UnitOfMeasurement GetRecipeUnit(Product product, RecipeRow recipe, IEnumerable<SystemOfMeasurement> soms)
    {
        if (recipe.HasRecipeUnit)
        {
            return GetUnitFromRecipeRow(product, recipe, soms, recipe.RecipeUnit!, "receta");
        }

        if (product.Recipe.Unit != null)
        {
            return product.Recipe.Unit;
        }

        return GetSystemOfMeasurementForUnit(product.As<Product>().StockUnit.Name, soms).BaseUnit;
    }

    /// <summary>
    /// First system holding a unit with this name, compared ignoring case.
    /// </summary>
    private SystemOfMeasurement? GetSystemOfMeasurementForUnit(string unitName, IEnumerable<SystemOfMeasurement> soms)
    {
        return soms.FirstOrDefault(x => x.GetAllUnits().Any(u => u.Name.Equals(unitName, StringComparison.InvariantCultureIgnoreCase)));
    }

    /// <summary>
    /// The stock unit and the requested unit must share a system. If kilograms and grams share one
    /// system and litres another, a product stocked in kilograms accepts grams but not litres.
    /// </summary>
    private UnitOfMeasurement GetUnitFromRecipeRow(Product product, RecipeRow recipe, IEnumerable<SystemOfMeasurement> soms, string unitName, string unitUsageDescription)
    {
        var systemOfMeasurementProduct = GetSystemOfMeasurementForUnit(product.StockUnit.Name, soms);
        if (systemOfMeasurementProduct == null)
        {
            throw new ArgumentException($"El producto '{recipe.Product}' tiene una unidad de stock '{unitName}' que no existe");
        }

        var systemOfMeasurementRecipe = GetSystemOfMeasurementForUnit(unitName, soms);
        if (systemOfMeasurementRecipe == null)
        {
            throw new ArgumentException($"El producto '{recipe.Product}' tiene una unidad de {unitUsageDescription} '{unitName}' que no existe");
        }

        if (!Equals(systemOfMeasurementProduct, systemOfMeasurementRecipe))
        {
            throw new ArgumentException($"El producto '{recipe.Product}' tiene una unidad de {unitUsageDescription} incompatible con la unidad de medida");
        }

        return systemOfMeasurementRecipe.GetAllUnits().Single(u => u.Name.Equals(unitName, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Rejects a product listed as its own ingredient. Then each ingredient is searched
    /// depth-first, starting from the path of the product and that ingredient.
    /// </summary>
    private void ValidateCyclicRecipe(ProductBase product)
    {
        var paths = new List<string>() { product.Name };

        foreach (var recipeItem in product.Recipe)
        {
            if (paths.Contains(recipeItem.Product.Name))
            {
                throw new ArgumentException("Existe una dependencia cíclica en la receta entre los productos: {0}".F(string.Join(", ", paths.Select(x => x.ToString()).ToArray())));
            }

            SearchCyclicRecipeErrors(recipeItem.Product, new List<string>() { product.Name, recipeItem.Product.Name });
        }
    }

    /// <summary>
    /// Products that are not recipes end the search. An ingredient already on the path is a cycle:
    /// with A containing B and B containing A, the path [A, B] meets A in B's recipe and throws.
    /// </summary>
    private void SearchCyclicRecipeErrors(Product product, IEnumerable<string> path)
    {
        if (!product.Origin.IsRecipe())
        {
            return;
        }

        foreach (var recipeItem in product.Recipe)
        {
            if (path.Contains(recipeItem.Product.Name))
            {
                throw new ArgumentException("Existe una dependencia cíclica en la receta entre los productos: {0}".F(string.Join(", ", path.Select(x => x.ToString()).ToArray())));
            }

            SearchCyclicRecipeErrors(recipeItem.Product, path.Concat(new List<string>() { recipeItem.Product.Name }));
        }
    }
}
