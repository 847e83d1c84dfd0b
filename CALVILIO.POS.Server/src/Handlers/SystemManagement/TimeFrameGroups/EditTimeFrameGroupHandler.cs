/*
 * Loads a stored time frame group by the request's id and returns it as the same edition DTO that
 * the create and duplicate handlers produce. The client edits that DTO and sends it back through
 * SaveTimeFrameGroupHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class EditTimeFrameGroupHandler : AutoCommitMessageHandler<EditTimeFrameGroupRequest>
    {
        private readonly ITimeFrameGroupRepository repository;
        private readonly IMapper<Domain.Restaurant.TimeFrameGroup, Bus.SystemManagement.DTOs.TimeFrameGroupForEditionDTO> mapper;

        public EditTimeFrameGroupHandler(ITimeFrameGroupRepository repository, IMapper<Domain.Restaurant.TimeFrameGroup, Bus.SystemManagement.DTOs.TimeFrameGroupForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditTimeFrameGroupRequest request)
        {
            // Read only: the group is not changed. Unlike DuplicateTimeFrameGroupHandler, the
            // mapped Id is not reset to 0.
            var group = repository.FindById(request.Id);
            return new EditTimeFrameGroupResponse
            {
                Data = mapper.Map(group)
            };
        }
    }
}
