/*
 * Lists the price lists a ticket may use, chosen by the POS group of the POS that opened the
 * ticket. The ticket is loaded with GetForReadOnly, and each matching price list is mapped to a
 * DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetAllPriceListsByTicketIdHandler : AutoCommitMessageHandler<GetAllPriceListsByTicketIdRequest>
	{
		private readonly IPriceListRepository repository;
		private readonly IMapper<CALVILIO.POS.Domain.Restaurant.PriceList, CALVILIO.POS.Bus.Sales.Restaurant.DTOs.PriceListDTO> mapper;
		private readonly ITicketRepository ticketRepository;

		public GetAllPriceListsByTicketIdHandler(IPriceListRepository repository,
			IMapper<CALVILIO.POS.Domain.Restaurant.PriceList, CALVILIO.POS.Bus.Sales.Restaurant.DTOs.PriceListDTO> mapper, ITicketRepository ticketRepository)
		{
			this.repository = repository;
			this.mapper = mapper;
			this.ticketRepository = ticketRepository;
		}

		protected override AbstractMessage Process(GetAllPriceListsByTicketIdRequest request)
		{
			var ticket = ticketRepository.GetForReadOnly(request.TicketId);
			// Only the group id is kept, so the filter below compares ids, not group objects.
			int posGroupId = ticket.OpenerPos.Group.Id;

			return new GetAllPriceListsByTicketIdResponse
			{
				PriceLists = repository.FindAll()
					.Where(x => x.ValidForAllPosGroups || x.ValidPosGroups.Any(posGroup => posGroup.Id == posGroupId))
					.Select(x => mapper.Map(x))
					.ToArray()
			};
		}
	}
}
