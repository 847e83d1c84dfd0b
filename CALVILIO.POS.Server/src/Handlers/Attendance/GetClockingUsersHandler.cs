/*
 * Returns the users flagged ShowInClockings, ordered by Priority and then by Id, each mapped to a
 * ClockingUserDTO for the clocking screen.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Attendance.Messages;

namespace CALVILIO.POS.Server.Handlers.Attendance
{
    public class GetClockingUsersHandler : AutoCommitMessageHandler<GetClockingUsersRequest>
    {
        private readonly IUserRepository userRepository;

        private readonly IMapper<User, ClockingUserDTO> mapper;

        public GetClockingUsersHandler(IUserRepository userRepository, IMapper<User, ClockingUserDTO> mapper)
        {
            this.userRepository = userRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetClockingUsersRequest request)
        {
            // Id breaks ties between equal priorities so the order is repeatable. For example,
            // priorities 1, 1, 0 with ids 7, 3, 5 come out as ids 5, 3, 7. ToArray runs the query
            // once, before mapping.
            var users = this.userRepository.FindAll()
                .Where(x => x.ShowInClockings).OrderBy(x => x.Priority).ThenBy(x => x.Id).ToArray();

            return new GetClockingUsersResponse()
            {
                Users = users.Select(u => this.mapper.Map(u)).ToArray()
            };
        }
    }
}
