/*
 * Answers a card-number lookup by asking the user repository for the matching user and mapping it
 * to a ClockingUserDTO. When no user has that card, a newly constructed User is mapped instead, so
 * the response always carries a DTO and never null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Attendance.Messages;

namespace CALVILIO.POS.Server.Handlers.Attendance
{
    public class GetClockingUserByCardNumberHandler : AutoCommitMessageHandler<GetClockingUserByCardNumberRequest>
    {
        private readonly IUserRepository userRepository;

        private readonly IMapper<User, ClockingUserDTO> mapper;

        public GetClockingUserByCardNumberHandler(IUserRepository userRepository, IMapper<User, ClockingUserDTO> mapper)
        {
            this.userRepository = userRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetClockingUserByCardNumberRequest request)
        {
            // The result may be null. The ?? below substitutes a default User rather than passing
            // null to the mapper.
            var userEntity = this.userRepository.FindByCardNumber(request.CardNumber);
            return new GetClockingUserByCardNumberResponse()
            {
                User = this.mapper.Map(userEntity ?? new User())
            };
        }
    }
}
