/*
 * Returns the time frames of one time frame group. The group is loaded by the requested id, and
 * each of its TimeFrame entries is mapped to a DTO in the order the group holds them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTimeFramesHandler : AutoCommitMessageHandler<GetTimeFramesRequest>
    {
        private readonly ITimeFrameGroupRepository repository;
        private readonly IMapper<TimeFrame, Bus.Reporting.DTOs.TimeFrameDTO> mapper;

        public GetTimeFramesHandler(ITimeFrameGroupRepository repository, IMapper<TimeFrame, Bus.Reporting.DTOs.TimeFrameDTO> mapper) : base()
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetTimeFramesRequest request)
        {
            // The group must exist, because its TimeFrames are read without a null check. A group
            // with no time frames yields an empty array.
            var timeFrameGroup = repository.FindById(request.TimeFrameGroupId);
            return new GetTimeFramesResponse
            {
                TimeFrames = timeFrameGroup.TimeFrames.Select(x => mapper.Map(x)).ToArray()
            };
        }
    }
}
