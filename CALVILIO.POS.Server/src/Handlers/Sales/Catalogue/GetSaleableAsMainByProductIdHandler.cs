/*
 * Fetches one saleable product by its id for a ticket and returns it mapped as a main item. The
 * read happens inside a transaction that is rolled back before the response is returned.
 */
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
using CALVILIO.POS.Server.Services;
 
using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class GetSaleableAsMainByProductIdHandler : AbstractMessageHandler<GetSaleableAsMainByProductIdRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;

		public GetSaleableAsMainByProductIdHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}

		public override AbstractMessage Handle(GetSaleableAsMainByProductIdRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var product = catalogue.GetSaleableAsMainByProductId(message.ProductId, message.TicketId);

				// A null result becomes a DomainException whose localized message carries the
				// requested id. Because it is thrown inside the using block, Rollback is skipped
				// and the transaction is only disposed.
				if (product == null)
				{
					throw new DomainException(Localize.Text(Res.Msg.MSG_PRODUCT_BY_ID_NOT_FOUND, message.ProductId));
				}

				var response = new GetSaleableAsMainByProductIdResponse()
					{
						Product = mapper.MapAsMain(product)
					};
				
				// The handler only reads, so the transaction is rolled back rather than committed,
				// after the mapped response has been fully built.
				tx.Rollback();
				
				return response;
			}								
		}
	}
}
