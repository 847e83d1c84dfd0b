/*
 * Declares how products that can be sold as main items, and product groups, are read and ordered
 * for display. Products are read per family or category, and groups per group id. It also reads
 * the visible families and categories and the current action display profile.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.ApplicationCore.Services
{
  public interface IVisualSettingsFacade
  {
    IEnumerable<SortableProductDTO> GetProductsSaleableAsMainByFamily(int familyId);
    IEnumerable<SortableProductDTO> GetProductsSaleableAsMainByCategory(int categoryId);
    IEnumerable<SortableProductGroupDTO> GetProductGroups(int groupId);
    /// <summary>
    /// Each setter takes the same id and element type as its getter, so a caller can read a list,
    /// reorder it and write it back.
    /// </summary>
    void SetProductsOfFamily(int familyId, IEnumerable<SortableProductDTO> products);
    void SetProductsOfCategory(int categoryId, IEnumerable<SortableProductDTO> products);
    void SetProductGroups(int posGroup, IEnumerable<SortableProductGroupDTO> entities);

    IEnumerable<FamilyInListDTO> GetVisibleFamilies();
    IEnumerable<CategoryInListDTO> GetVisibleCategories();
    

    CurrentActionDisplayProfileDTO GetCurrentDisplayProfile();
  }
}
