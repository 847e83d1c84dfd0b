/*
 * Stores display order priorities. Single priority setters cover a family within a pos group and a
 * direct-sale product within a pos group. Get and set pairs of DisplayOrderDTO sequences cover a
 * pos group's product groups, a family's items and a category's items.
 */
namespace CALVILIO.POS.Server.Services
{
    using System.Collections.Generic;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Domain.Catalogue;

    public interface IDisplayOrderDAO
    {
        void SetFamilyPriority(int posGroupId, Family family, int priority);
        void SetProductForDirectSalePriority(int posGroupId, ProductBase product, int priority);
        /// <summary>
        /// Unlike the two setters above, this one is scoped by family rather than by pos group id.
        /// </summary>
        void SetProductPriority(Family family, ProductBase product, int priority);

        IEnumerable<DisplayOrderDTO> GetProductGroupsItems(int posGroupId);
        void SetProductGroupsItems(int posGroupId, IEnumerable<DisplayOrderDTO> productGroups);

        IEnumerable<DisplayOrderDTO> GetFamilyItems(int familyId);
        void SetFamilyItems(int familyId, IEnumerable<DisplayOrderDTO> products);

        IEnumerable<DisplayOrderDTO> GetCategoryItems(int categoryId);
        void SetCategoryItems(int categoryId, IEnumerable<DisplayOrderDTO> products);
    }
}
