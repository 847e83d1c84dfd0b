/*
 * Returns the saleable products of a product group for a ticket, sorted for display and mapped as
 * menu items. It calls the same GetSaleableAsMainByProductGroup query and display-order sorting as
 * the main-item group handler. Only the final mapping, MapAsMenuItem, differs. The transaction is
 * rolled back because nothing is written.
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
	public class GetSaleableAsMenuItemByProductGroupHandler : AbstractMessageHandler<GetSaleableAsMenuItemByProductGroupRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;
		private readonly IDisplayOrderService displayService;

		public GetSaleableAsMenuItemByProductGroupHandler(IPricedProductMapper mapper, IDisplayOrderService displayService, ICatalogueService catalogue)
		{
			this.mapper = mapper;
			this.catalogue = catalogue;
			this.displayService = displayService;
		}

		public override AbstractMessage Handle(GetSaleableAsMenuItemByProductGroupRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// Type and Id are read from the nested ProductGroup object, so the request must
				// carry a ProductGroup. Both values are dereferenced directly here and again for
				// sorting.
				var products = catalogue.GetSaleableAsMainByProductGroup(message.ProductGroup.Type, message.ProductGroup.Id, message.TicketId);
				var sortedProducts = displayService.SortProductGroupProducts(message.ProductGroup.Type, message.ProductGroup.Id, products);
				// The mapping is deferred until ToArray below, which runs before Rollback.
				var result = sortedProducts.Select(p => mapper.MapAsMenuItem(p));

				var response = new GetSaleableAsMenuItemByProductGroupResponse
				{
					Products = result.ToArray()
				};
				
				tx.Rollback();
				
				return response;
			}								
		}
	}
}
