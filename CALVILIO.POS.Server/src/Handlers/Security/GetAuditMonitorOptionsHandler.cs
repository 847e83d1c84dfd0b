/*
 * Builds the option lists for an audit monitor screen: saved audit queries, points of sale, users
 * and every event type, each mapped to its DTO. The point of sale and user lists begin with a
 * sentinel entry carrying Id -1 and a localized name, so events with no point of sale or no user
 * can be picked as a filter choice. The event types come straight from the query DAO without
 * mapping.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res.Msg;
using static CALVILIO.POS.Common.ObjectToCollectionExtensions;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetAuditMonitorOptionsHandler : AutoCommitMessageHandler<GetAuditMonitorOptionsRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditQueryDAO queryDAO;
        private readonly IMapper<PosBase, PosInListDTO> posMapper;
        private readonly IMapper<User, UserInListDTO> userMapper;
        private readonly IMapper<IAuditQuery, Bus.Security.DTOs.AuditQueryDTO> queryMapper;

        public GetAuditMonitorOptionsHandler(IPosRepository posRepository, IUserRepository userRepository, IMapper<PosBase, PosInListDTO> posMapper, IMapper<User, UserInListDTO> userMapper, IAuditQueryDAO queryDAO, IMapper<IAuditQuery, Bus.Security.DTOs.AuditQueryDTO> queryMapper)
        {
            this.posRepository = posRepository;
            this.queryMapper = queryMapper;
            this.queryDAO = queryDAO;
            this.userMapper = userMapper;
            this.posMapper = posMapper;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(GetAuditMonitorOptionsRequest message)
        {
            // Id -1 marks the "events without a point of sale" choice, kept apart from the entries
            // the repository returns.
            var emptyPos = new PosInListDTO
            {
                Id = -1,
                Name = Text(MSG_AUDIT_EVENT_WITHOUT_POS)
            };
            var emptyUser = new UserInListDTO
            {
                Id = -1,
                Name = Text(MSG_AUDIT_EVENT_WITHOUT_USER)
            };

            // Each list is materialized with ToArray here, so the mapping runs while the handler
            // processes the request rather than later when the response is read. The sentinels
            // come first: with two stored points of sale, PointOfSales holds three entries, the -1
            // one at index 0.
            return new GetAuditMonitorOptionsResponse()
            {
                Queries = queryDAO.GetAll().Select(x => queryMapper.Map(x)).ToArray(),   
                PointOfSales = emptyPos.AsArray().Concat(posRepository.FindAll().Select(x => posMapper.Map(x))).ToArray(),
                Users = emptyUser.AsArray().Concat(userRepository.FindAll().Select(x => userMapper.Map(x))).ToArray(),
                AllEvents = queryDAO.GetAllEvents().ToArray()
            };
        }
    }
}
