/*
 * Runs a free-text product search for a ticket, passing the request's OnlyInPosId along, and
 * returns the matches mapped as main items together with a maximum result count. Unlike the
 * neighbouring lookups, it derives from AutoCommitMessageHandler and overrides Process, leaving
 * transaction handling to that base class.
 */
using System.Linq;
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
	public class GetSaleableAsMainByTextHandler : AutoCommitMessageHandler<GetSaleableAsMainByTextRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;

		public GetSaleableAsMainByTextHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(GetSaleableAsMainByTextRequest request)
		{
			var products = catalogue.GetSaleableAsMainByText(request.Text, request.TicketId, request.OnlyInPosId).Select(x => mapper.MapAsMain(x)).ToArray();
			// MaxResults comes from a separate catalogue call and is sent as it is. This method
			// does not trim Products to that count.
			return new GetSaleableAsMainByTextResponse(){Products = products, MaxResults = catalogue.GetMaxTextSearchResults()};
		}
	}
}
