/*
 * Lists the saleable formats of one product for a ticket, each mapped as a main item. The read
 * runs inside a transaction that is rolled back before returning, so nothing is committed.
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
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class GetSaleableAsMainFormatsByProductHandler : AbstractMessageHandler<GetSaleableAsMainFormatsByProductRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;

		public GetSaleableAsMainFormatsByProductHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}
 
		public override AbstractMessage Handle(GetSaleableAsMainFormatsByProductRequest message)
		{
		    using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// Each returned item is a priced product. The block lambda only forwards to
				// MapAsMain, and ToArray materialises the whole list while the transaction is
				// open.
				var saleFormats = catalogue.GetSaleableAsMainFormatsByProduct(message.ProductId, message.TicketId)
					.Select(p =>
						{
							return mapper.MapAsMain(p);
						})
					.ToArray();

				var response = new GetSaleableAsMainFormatsByProductResponse { Formats = saleFormats };
				
				// Rollback comes after the response is fully built, because ToArray has already
				// run every query and mapping it needs.
				tx.Rollback();

				return response;
			}
		}
	}
}
