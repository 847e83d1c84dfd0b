/*
 * Looks up a user by card number and returns that user mapped for the sender's machine type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetUserByCardNumberHandler : AutoCommitMessageHandler<GetUserByCardNumberRequest>
    {
        private readonly IUserRepository userRepository;
        private readonly IUserToAvailableUserDTOMapper mapper;

        public GetUserByCardNumberHandler(IUserRepository userRepository, IUserToAvailableUserDTOMapper mapper)
        {
            this.userRepository = userRepository;
            this.mapper = mapper;
        }
        protected override AbstractMessage Process(GetUserByCardNumberRequest request)
        {
            // When no user matches, a new blank User is mapped in its place, so the response
            // carries a mapped blank user rather than none. A caller can tell a miss from a hit
            // only by the blank fields.
            var user = userRepository.FindByCardNumber(request.CardNumber);
            return new GetUserByCardNumberResponse
            {
                User = mapper.Map(user ?? new Domain.Restaurant.User(), request.Sender.MachineType.ToCommon())
            };
        }
    }
}
