/*
 * Lists every point-of-sale group as a list DTO. It reads all groups from the repository and maps
 * each one in order.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class GetAllPosGroupsHandler : AutoCommitMessageHandler<GetAllPosGroupsRequest>
    {

        private readonly IPosGroupRepository repository;
        private readonly IMapper<PosGroup, PosGroupInListDTO> mapper;

        public GetAllPosGroupsHandler(IPosGroupRepository repository, IMapper<PosGroup, PosGroupInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllPosGroupsRequest request)
        {
            var all = repository.FindAll();

            // ToArray runs the mapping inside this call, so the response holds finished DTOs. An
            // empty repository gives an empty array.
            return new GetAllPosGroupsResponse{ All = all.Select(x => mapper.Map(x)).ToArray() };
        }
    }
}
