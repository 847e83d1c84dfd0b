/*
 * Returns the active hub communication records the requesting user may see, optionally narrowed to
 * one workplace. A record passes when no WorkplaceId was requested or it matches, and when the
 * user is valid for all POS groups or holds a valid group whose workplace id equals the record's.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class GetHubCommsHandler : AutoCommitMessageHandler<GetHubCommsRequest>
    {
        private readonly IHubCommsDAO commsDao;
        private readonly IUserRepository userRepository;

        public GetHubCommsHandler(IUserRepository userRepository, IHubCommsDAO commsDao)
        {
            this.userRepository = userRepository;
            this.commsDao = commsDao;
        }

        protected override AbstractMessage Process(GetHubCommsRequest request)
        {
            // .Value on the nullable UserId throws InvalidOperationException when the sender
            // carries no user id.
            var user = userRepository.FindById(request.Sender.UserId.Value);
            // For example, with WorkplaceId null and a user whose groups sit at workplaces A and
            // B, only active records for A and B are returned.
            var dtos = commsDao.FindActives().Where(x => request.WorkplaceId == null || request.WorkplaceId == x.WorkplaceId).Where(x => user.ValidForAllPosGroups || user.ValidPosGroups.Any(p => Equals(p.Workplace.Id, x.WorkplaceId))).ToArray();
            return new GetHubCommsResponse {Comms = dtos };
        }
    }
}
