/*
 * Returns sorted product groups, either beneath a group id or for a POS and sale center. A flag
 * decides whether products for direct sale are included.
 */
using CALVILIO.POS.Domain.Catalogue;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{

	public interface ISaleableProductGroupProvider
	{
		IEnumerable<IProductGroup> GetSortedGroupsByGroup(int groupId, bool includeProductsForDirectSale);
		IEnumerable<IProductGroup> GetSortedGroupsByPos(int posId, int saleCenterId, bool includeProductsForDirectSale);
	}
}
