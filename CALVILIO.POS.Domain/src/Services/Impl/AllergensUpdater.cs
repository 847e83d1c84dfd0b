#nullable enable

using System.Collections.Generic;
using System.Linq;

using CALVILIO.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class AllergensUpdater : IAllergensUpdater
    {
        private readonly IProductRepository productRepository;

        public AllergensUpdater(IProductRepository productRepository)
        {
            this.productRepository = productRepository;
        }

        /// <summary>
        /// Refreshes every recipe that uses the given ingredient after that ingredient's allergens
        /// change.
        /// </summary>
        public void SpreadChangesAfterAllergensHasBeenUpdated(int productId)
        {
            var parents = this.productRepository.FindParentsByIngredient(productId);

            foreach(var parent in parents)
            {
                // Only recipes are expected to use an ingredient; any other parent fails this
                // check.
                DBC.Check.Ensure(parent.Origin.IsRecipe(), "Se supone que debería haber encontrado sólo productos con escandallo");
                
                // esta vez no se actualizan los alergenos de producto individual porque se supone que
                // el escandallo estará formado por productos simples, no?
                parent.UpdateAllergens(Enumerable.Empty<Allergen>(), this);
            }
        }

        public IEnumerable<Allergen> GetAllergens(ProductBase product)
        {
            // Menus always report no allergens, whatever their items hold.
            if (product.IsMenu)
            {
                return Enumerable.Empty<Allergen>(); // por el momento la lista de alérgenos de los productos de menú no tiene 'razón de ser'
            }

            // A recipe takes only its ingredients' allergens, one level deep; its own list is not
            // used.
            var allergenList = product.Origin.IsRecipe()
                ? product.Recipe.SelectMany(x => x.Product.Allergens)
                : product.Allergens;

            // The HashSet drops duplicates, so an allergen shared by several recipe ingredients is
            // listed once.
            return new HashSet<Allergen>(allergenList);
        }
    }
}
