/*
 * Answers a create request with a blank time frame group for editing: a new TimeFrameGroup with an
 * empty name is mapped to an edition DTO and returned to the client.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class CreateTimeFrameGroupHandler : AbstractMessageHandler<CreateTimeFrameGroupRequest>
    {
        private readonly IMapper<TimeFrameGroup, TimeFrameGroupForEditionDTO> mapper;

        public CreateTimeFrameGroupHandler(IMapper<TimeFrameGroup, TimeFrameGroupForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateTimeFrameGroupRequest message)
        {
            TimeFrameGroupForEditionDTO dto;
            // Unlike the AutoCommit handlers beside it, this handler overrides Handle, so it opens
            // and commits its own transaction around the mapping.
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The new entity is never given to a repository here, so nothing is stored until a
                // later save request.
                dto = mapper.Map(new TimeFrameGroup(string.Empty));
                transaction.Commit();
            }
            return new CreateTimeFrameGroupResponse {Data = dto};
        }
    }
}
