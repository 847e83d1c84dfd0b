/*
 * Lists the users who may authorize a given named discount. It loads the discount, keeps each user
 * whose profile's custom permissions contain that discount's permission, and maps each kept user
 * to an available-user DTO for the requesting machine type.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetNamedDiscountAuthorizersHandler : AutoCommitMessageHandler<GetNamedDiscountAuthorizersRequest>
	{
		private readonly IUserRepository userRepository;
		private readonly INamedDiscountRepository namedDiscountRepository;
		private readonly IUserToAvailableUserDTOMapper userMapper;

		public GetNamedDiscountAuthorizersHandler(IUserRepository userRepository, INamedDiscountRepository namedDiscountRepository, IUserToAvailableUserDTOMapper userMapper)
		{
			this.userRepository = userRepository;
			this.namedDiscountRepository = namedDiscountRepository;
			this.userMapper = userMapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetNamedDiscountAuthorizersRequest request)
		{
			var namedDiscount = namedDiscountRepository.FindById(request.DiscountId);
			// The Where is deferred, so the filter actually runs when ToArray below enumerates it,
			// and namedDiscount is read for every user at that point.
			var users = userRepository.FindAll().Where(u => u.Profile.GetCustomPermissions()
				.Contains(namedDiscount.Permission));
			return new GetNamedDiscountAuthorizersResponse
			{
				Users = users
				.Select(x => userMapper.Map(x, request.Sender.MachineType.ToCommon()))
				.ToArray()
			};
		}
	}
}
