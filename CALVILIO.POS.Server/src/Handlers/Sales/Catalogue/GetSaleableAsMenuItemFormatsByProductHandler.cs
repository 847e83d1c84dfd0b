/*
 * Lists the saleable formats of one product for a ticket, mapped as menu items. It reuses the
 * catalogue service's main-item formats query and changes only the mapper call. The read runs in a
 * transaction that is rolled back.
 */
using System.Linq;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class GetSaleableAsMenuItemFormatsByProductHandler : AbstractMessageHandler<GetSaleableAsMenuItemFormatsByProductRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;

		public GetSaleableAsMenuItemFormatsByProductHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}
 
		public override AbstractMessage Handle(GetSaleableAsMenuItemFormatsByProductRequest message)
		{
		    using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// The source query is GetSaleableAsMainFormatsByProduct, the same one the
				// main-item formats handler uses. So both handlers agree on which formats are
				// saleable, and only the shape of each DTO differs.
				var saleFormats = catalogue.GetSaleableAsMainFormatsByProduct(message.ProductId, message.TicketId)
					.Select(p => mapper.MapAsMenuItem(p))
					.ToArray();

				var response = new GetSaleableAsMenuItemFormatsByProductResponse { Formats = saleFormats };
				
				tx.Rollback();

				return response;
			}
		}
	}
}
