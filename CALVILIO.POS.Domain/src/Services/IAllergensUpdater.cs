/*
 * Declares propagation of allergen changes starting from a product id, and retrieval of the
 * allergens of a ProductBase.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services
{
    public interface IAllergensUpdater
    {
        void SpreadChangesAfterAllergensHasBeenUpdated(int productId);

        IEnumerable<Allergen> GetAllergens(ProductBase productBase);
    }
}
