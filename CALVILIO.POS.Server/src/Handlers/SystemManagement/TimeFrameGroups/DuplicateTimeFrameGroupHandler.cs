/*
 * Prepares a copy of an existing time frame group for editing. The stored group is loaded and
 * mapped to an edition DTO, and the DTO is changed so that saving it creates a new group instead
 * of overwriting the original.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class DuplicateTimeFrameGroupHandler : AutoCommitMessageHandler<DuplicateTimeFrameGroupRequest>
    {
        private readonly ITimeFrameGroupRepository repository;
        private readonly IMapper<Domain.Restaurant.TimeFrameGroup, Bus.SystemManagement.DTOs.TimeFrameGroupForEditionDTO> mapper;

        public DuplicateTimeFrameGroupHandler(ITimeFrameGroupRepository repository, IMapper<Domain.Restaurant.TimeFrameGroup, Bus.SystemManagement.DTOs.TimeFrameGroupForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateTimeFrameGroupRequest request)
        {
            var group = repository.FindById(request.Id);
            var dto = mapper.Map(group);
            // An Id of 0 sends SaveTimeFrameGroupHandler down its new TimeFrameGroup branch
            // instead of its FindById branch.
            dto.Id = 0;
            // Only the DTO's name is replaced with the GetCopyOfText result. The loaded group
            // keeps its own name.
            dto.Name = dto.Name.GetCopyOfText();
            return new DuplicateTimeFrameGroupResponse { Data = dto };
        }
    }
}
