/*
 * Returns every major group, each converted by the injected list-DTO mapper, for display as a
 * list.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class GetAllMajorGroupsHandler : AutoCommitMessageHandler<GetAllMajorGroupsRequest>
    {
        private readonly IMajorGroupRepository repository;
        private readonly IMapper<MajorGroup, MajorGroupInListDTO> mapper;

        public GetAllMajorGroupsHandler(IMajorGroupRepository repository, IMapper<MajorGroup, MajorGroupInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllMajorGroupsRequest request)
        {

            // ToArray runs the query inside Process, making one mapper call per group. When there
            // are no groups, the result is an empty array rather than null.
            return new GetAllMajorGroupsResponse
            {
                All = repository.FindAll().Select(x => mapper.Map(x)).ToArray()
            };
        }
    }
}
