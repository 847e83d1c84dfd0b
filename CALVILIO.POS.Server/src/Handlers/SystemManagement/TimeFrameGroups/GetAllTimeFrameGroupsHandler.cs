/*
 * Lists every stored time frame group in the summary TimeFrameGroupInListDTO form, not the full
 * edition DTO that the create, duplicate and edit handlers return.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class GetAllTimeFrameGroupsHandler : AutoCommitMessageHandler<GetAllTimeFrameGroupsRequest>
    {
        private readonly ITimeFrameGroupRepository repository;
        private readonly IMapper<Domain.Restaurant.TimeFrameGroup, TimeFrameGroupInListDTO> mapper;

        public GetAllTimeFrameGroupsHandler(ITimeFrameGroupRepository repository, IMapper<Domain.Restaurant.TimeFrameGroup, TimeFrameGroupInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllTimeFrameGroupsRequest request)
        {
            // ToArray runs the mapping right away, so the response holds finished DTOs instead of
            // a deferred query over entities. With no groups stored, All is an empty array.
            return new GetAllTimeFrameGroupsResponse
            {
                All = repository.FindAll().Select(mapper.Map).ToArray()
            };
        }
    }
}
