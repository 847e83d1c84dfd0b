/*
 * Returns the users a point of sale may offer for selection: those flagged ShowInPos, ordered by
 * Priority and then Id. When the sender names a point of sale, the list is narrowed to users valid
 * for that point of sale's group. Each user is mapped together with the sender's machine type. The
 * handler opens its own transaction from the current unit of work and commits it only after the
 * response is built.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetAvailableUsersHandler : AbstractMessageHandler<GetAvailableUsersRequest>
    {
        readonly IUserRepository userRepository;
        readonly IPosRepository posRepository;
        private readonly IUserToAvailableUserDTOMapper userMapper;

        public GetAvailableUsersHandler
        (
            IUserRepository userRepository,
            IMapper<Style, StyleDTO> mapper,
            IPosRepository posRepository,
            IUserToAvailableUserDTOMapper userMapper
        )
        {
            this.userRepository = userRepository;        
            this.posRepository = posRepository;
            this.userMapper = userMapper;
        }   

        public override AbstractMessage Handle(GetAvailableUsersRequest message)
        {
            using (var trans = UnitOfWork.Current.BeginTransaction())
            {
                // Id breaks ties between equal priorities. For example, priorities 1, 1, 0 with
                // ids 7, 3, 9 give the order 9, 3, 7. When the sender carries a PosId, the next
                // step replaces this array with only the users valid for that group; without one
                // the array stays as it is.
                var users =
                    userRepository.FindAll().Where(x => x.ShowInPos).OrderBy(x => x.Priority).ThenBy(x => x.Id).ToArray();

                (message.Sender.PosId.HasValue ? (Maybe<PosBase>)posRepository.FindById(message.Sender.PosId.Value) : Maybe<PosBase>.Empty)
                    .Apply(pos => users = users.Where(x => x.IsValidForPosGroup(pos.Group.Id)).ToArray());

                var response = new GetAvailableUsersResponse
                {
                    Users = users.Select(x => userMapper.Map(x, message.Sender.MachineType.ToCommon())).ToArray()
                };

                // Commit comes after the mapping, so the mapper's reads happen inside the
                // transaction. An exception before this point leaves the transaction uncommitted
                // when the using block disposes it.
                trans.Commit();

                return response;
            }
        }
    }
}
