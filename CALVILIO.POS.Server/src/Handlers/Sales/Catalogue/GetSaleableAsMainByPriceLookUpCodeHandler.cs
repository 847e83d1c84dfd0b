/*
 * Looks up one saleable product by its price look-up code for a ticket and returns it mapped as a
 * main item. Both the lookup and the mapping run inside a transaction that is rolled back, so the
 * call only reads.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
 
using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class GetSaleableAsMainByPriceLookUpCodeHandler : AbstractMessageHandler<GetSaleableAsMainByPriceLookUpCodeRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;

		public GetSaleableAsMainByPriceLookUpCodeHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}

		public override AbstractMessage Handle(GetSaleableAsMainByPriceLookUpCodeRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var product = catalogue.GetSaleableAsMainByPriceLookUpCode(message.PriceLookUpCode, message.TicketId);

				// A missing product never yields an empty response. A DomainException is thrown
				// with a localized message naming the code, which leaves the using block before
				// Rollback is reached.
				if (product == null)
				{
					throw new DomainException(Localize.Text(Res.Msg.MSG_PRODUCT_BY_PLU_NOT_FOUND, message.PriceLookUpCode));
				}

				var response = new GetSaleableAsMainByPriceLookUpCodeResponse()
					{
						Product = mapper.MapAsMain(product)
					};
				
				tx.Rollback();
				
				return response;
			}								
		}
	}
}
