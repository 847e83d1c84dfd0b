/*
 * Returns the product groups to display, either for a POS group or for a POS within a sale center.
 * When asked, it adds every base sale format enabled for direct sale, wrapped as a
 * ProductForDirectSale entry. The display order service then sorts the combined list for the
 * relevant POS group.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Services.Impl;

public class SaleableProductGroupProvider(
    ICatalogueService catalogueService,
    IDisplayOrderService displayOrderService,
    ISaleFormatRepository saleFormatRepository,
    IPosRepository posRepository)
    : ISaleableProductGroupProvider
{
    public IEnumerable<IProductGroup> GetSortedGroupsByGroup(int groupId, bool includeProductsForDirectSale)
    {
        var groups = catalogueService.GetProductGroupsByGroup(groupId);
        var baseFormats = includeProductsForDirectSale
            ? saleFormatRepository.FindBaseFormatsEnabledForDirectSale()
            : [];
        // Direct-sale entries are appended after the catalogue groups, but the final order comes
        // only from the sort below.
        groups = groups.Concat(baseFormats.Select(x => new ProductForDirectSale(x)).ToArray());
        
        return displayOrderService.SortProductGroups(groupId, groups);
    }
    
    public IEnumerable<IProductGroup> GetSortedGroupsByPos(int posId, int saleCenterId, bool includeProductsForDirectSale)
    {
        // The POS is loaded only to get its group id for sorting.
        var pos = posRepository.FindById(posId);
        var groups = catalogueService.GetProductGroupsByPos(posId, saleCenterId);
        var baseFormats = includeProductsForDirectSale
            ? saleFormatRepository.FindBaseFormatsEnabledForDirectSale()
            : [];
        groups = groups.Concat(baseFormats.Select(x => new ProductForDirectSale(x)).ToArray());
        
        return displayOrderService.SortProductGroups(pos.Group.Id, groups);
    }
}
