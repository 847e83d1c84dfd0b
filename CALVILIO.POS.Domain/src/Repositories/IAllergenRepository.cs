/*
 * Stores allergens and fetches several at once by their ids.
 */
using CALVILIO.POS.Domain.Catalogue;

using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IAllergenRepository : IRepository<Allergen>
    {
        IEnumerable<Allergen> FindByIds(int[] ids);
    }
}
