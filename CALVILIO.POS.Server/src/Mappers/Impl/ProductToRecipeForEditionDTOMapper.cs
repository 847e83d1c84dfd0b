/*
 * Turns a product's recipe into an editable form. The header fields come from the product and its
 * recipe, and each recipe item becomes one row with its ingredient, quantity, shrink and stock
 * unit.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Warehouse;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductToRecipeForEditionDTOMapper : IMapper<Product, RecipeForEditionDTO>
    {
        /// <summary>
        /// Converts the recipe's unit, and is only called when that unit is set.
        /// </summary>
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;
        
        public ProductToRecipeForEditionDTOMapper(IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper)
        {
            this.unitMapper = unitMapper;
        }

        public RecipeForEditionDTO Map(Product source)
        {
            // A recipe without a unit gets an empty unit DTO. ShrinkRate is stored as a fraction
            // and shown as a percentage, so 0.05 becomes 5.
            return new RecipeForEditionDTO()
            {
                ParentId = source.Id,
                Notes = source.Recipe.Notes,
                Unit = source.Recipe.Unit != null ? unitMapper.Map(source.Recipe.Unit) : new UnitOfMeasurementDTO(),
                RecipeItems = source.Recipe.Select(x =>
                    new RecipeItemDTO()
                    {
                        Ingredient = new IngredientDTO()
                        {
                            Id = x.Product.Id,
                            Name = x.Product.Name,
                        },
                        QuantityInSaleUnit = x.QuantityInSaleUnits,
                        ShrinkPercentage = x.ShrinkRate * 100,
                        BaseUnit = x.Product.StockUnit.Name
                    }).ToArray()
            };
        }
    }
}
