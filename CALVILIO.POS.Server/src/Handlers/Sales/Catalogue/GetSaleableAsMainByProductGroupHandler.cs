/*
 * Returns the saleable main products of a product group for a ticket, in display order. The
 * catalogue service supplies the products, and the display-order service sorts them using the
 * group's type and id. Each product is then mapped as a main item. All of this runs in a
 * transaction that is rolled back, since nothing is written.
 */
using System.Linq;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
 
using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class GetSaleableAsMainByProductGroupHandler : AbstractMessageHandler<GetSaleableAsMainByProductGroupRequest>
	{
		private readonly ICatalogueService catalogueService;
		private readonly IPricedProductMapper mapper;
		private readonly IDisplayOrderService displayService;

		public GetSaleableAsMainByProductGroupHandler(IPricedProductMapper mapper, IDisplayOrderService displayService,ICatalogueService catalogueService)
		{
			this.mapper = mapper;
			this.catalogueService = catalogueService;
			this.displayService = displayService;
		}

		public override AbstractMessage Handle(GetSaleableAsMainByProductGroupRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var products = catalogueService.GetSaleableAsMainByProductGroup(message.ProductGroupType, message.ProductGroupId, message.TicketId);
				// Sorting is done by a separate service keyed by the same group type and id, so
				// the order of the catalogue query does not decide what the client sees.
				var sortedProducts = displayService.SortProductGroupProducts(message.ProductGroupType, message.ProductGroupId, products);
				// Select is lazy, so the mapping actually runs at ToArray below, still inside the
				// open transaction and before Rollback.
				var result = sortedProducts.Select(p => mapper.MapAsMain(p)); 

				var response = new GetSaleableAsMainByProductGroupResponse
				{
					Products = result.ToArray()
				};
				
				tx.Rollback();
				
				return response;
			}								
		}
	}
}
