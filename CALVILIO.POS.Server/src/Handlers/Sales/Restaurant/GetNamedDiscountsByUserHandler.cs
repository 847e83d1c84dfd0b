/*
 * Lists the named discounts of the requested type that apply to a ticket's point of sale, and
 * marks for each one whether the sending user holds its permission. It loads the sender, all named
 * discounts, the sender's custom permissions and the ticket, then filters the discounts and maps
 * them to DTOs. A discount applies when it is valid for all POS groups or lists the group of the
 * POS that opened the ticket.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetNamedDiscountsByUserHandler : AutoCommitMessageHandler<GetNamedDiscountsByUserRequest>
	{
		private readonly INamedDiscountRepository discountsRepository;
		private readonly IUserRepository userRepository;
		private readonly ITicketRepository ticketRepository;
		private readonly IMapper<Domain.Style, StyleDTO> styleMapper;

		public GetNamedDiscountsByUserHandler(INamedDiscountRepository discountsRepository, IUserRepository userRepository, IMapper<Domain.Style, StyleDTO> styleMapper, ITicketRepository ticketRepository)
		{
			this.discountsRepository = discountsRepository;
			this.userRepository = userRepository;
			this.styleMapper = styleMapper;
			this.ticketRepository = ticketRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetNamedDiscountsByUserRequest request)
		{
			// Sender.UserId must have a value, because .Value on an empty nullable throws
			// InvalidOperationException.
			var user = userRepository.FindById(request.Sender.UserId.Value);
			var discounts = discountsRepository.FindAll();
			var userCustomPermissions = user.Profile.GetCustomPermissions();
			var ticket = ticketRepository.GetForReadOnly(request.TicketId);
			// Discounts the user lacks permission for are not filtered out; they stay in the list
			// with IsAllowed false. Only type and POS group decide whether a discount is listed.
			NamedDiscountDTO[] dtos = discounts.Where(x => x.Type == request.Type).Where(x => x.ValidForAllPosGroups || x.ValidPosGroups.Contains(ticket.OpenerPos.Group)).Select(
					d => new NamedDiscountDTO
					{
						Id = d.Id,
						IsAllowed = userCustomPermissions.Any(x => x.Id == d.Permission.Id),
						Name = d.Name,
						Code = d.Code,
						RateOrCash = d.RateOrCash,
						Mode = d.Mode,
						RequiresAuthorization = d.RequiresAuthorization,
						RequiresAuthorizerAuthentication = d.RequiresAuthorizerAuthentication,
						Style = styleMapper.Map(d.Style)
					}
					).ToArray();
			return new GetNamedDiscountsByUserResponse() { Discounts = dtos };
		}
	}
}
