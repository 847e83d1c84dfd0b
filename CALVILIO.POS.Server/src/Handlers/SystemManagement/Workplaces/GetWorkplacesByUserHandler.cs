/*
 * Lists the workplaces that the data-by-user service returns for the sending user, each mapped to
 * the list DTO and materialised into an array before the response is built.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class GetWorkplacesByUserHandler(IMapper<Workplace, WorkplaceInListDTO> mapper, IDataByUserService dataByUser) : AutoCommitMessageHandler<GetWorkplacesByUserRequest>
{
    protected override AbstractMessage Process(GetWorkplacesByUserRequest request)
    {
        return new GetWorkplacesByUserResponse
        {
            All = dataByUser.GetWorkplacesBy(request.Sender.UserId!.Value)
                .Select(mapper.Map)
                .ToArray()
        };
    }
}
