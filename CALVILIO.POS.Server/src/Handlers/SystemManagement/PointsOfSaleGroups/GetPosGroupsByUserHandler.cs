/*
 * Returns the point-of-sale groups that are available to the requesting user, mapped to list DTOs.
 * IDataByUserService decides which groups belong to the user; this handler only reads the sender's
 * user id and maps the result.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class GetPosGroupsByUserHandler : AutoCommitMessageHandler<GetPosGroupsByUserRequest>
    {
        private readonly IDataByUserService dataService;
        private readonly IMapper<PosGroup, PosGroupInListDTO> mapper;

        public GetPosGroupsByUserHandler(IMapper<PosGroup, PosGroupInListDTO> mapper, IDataByUserService dataService)
        {
            this.mapper = mapper;
            this.dataService = dataService;
        }

        protected override AbstractMessage Process(GetPosGroupsByUserRequest request)
        {
            // Reading .Value requires the sender to carry a user id. The requesting user is
            // identified only from request.Sender.
            var dataByUser = dataService.GetPosGroupsBy(request.Sender.UserId.Value);

            // The method group mapper.Map is applied to each group in the order the service
            // returns them.
            return new GetPosGroupsByUserResponse
            {
                All = dataByUser.Select(mapper.Map).ToArray()
            };
        }
    }
}
