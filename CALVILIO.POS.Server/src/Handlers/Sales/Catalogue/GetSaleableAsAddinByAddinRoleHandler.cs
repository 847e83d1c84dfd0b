/*
 * Answers a request for the products that can be added as add-ins under one add-in role on a
 * ticket. Inside a transaction it asks the catalogue service for them and maps each one. The
 * request's IsAddinInMenu flag chooses between the add-in-in-menu mapping and the plain add-in
 * mapping. The transaction is rolled back before returning, so the read commits nothing.
 */
using System.Linq;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
 
using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class GetSaleableAsAddinByAddinRoleHandler : AbstractMessageHandler<GetSaleableAsAddinByRoleRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;

		public GetSaleableAsAddinByAddinRoleHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}

		public override AbstractMessage Handle(GetSaleableAsAddinByRoleRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
                // The flag is the same for every element, so all items in one response share one
                // mapping. ToArray forces the query and the mapping while the transaction is still
                // open.
                var lst = catalogue.GetSaleableAsAddinByRole(message.AddinRoleId, message.TicketId).Select(p => message.IsAddinInMenu ?  mapper.MapAsAddinInMenu(p) : mapper.MapAsAddin(p)).ToArray();
				var response = new GetSaleableAsAddinByRoleResponse(){ AllowedAddins = lst };
				
				tx.Rollback();
				
				return response;
			}								
		}
	}
}
