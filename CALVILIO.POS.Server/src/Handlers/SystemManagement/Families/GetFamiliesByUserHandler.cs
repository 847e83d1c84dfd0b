/*
 * Returns the families that IDataByUserService yields for the sending user, each mapped to
 * FamilyInListDTO, as the user-scoped counterpart of GetAllFamiliesHandler.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families;

public class GetFamiliesByUserHandler : AutoCommitMessageHandler<GetFamiliesByUserRequest>
{
    private readonly IDataByUserService dataService;

    private readonly IMapper<Family, FamilyInListDTO> mapper;

    public GetFamiliesByUserHandler(
        IDataByUserService dataService,
        IMapper<Family, FamilyInListDTO> mapper)
    {
        this.dataService = dataService;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetFamiliesByUserRequest request)
    {
        // Sender.UserId is nullable and is read through .Value, so a request with no user id
        // throws InvalidOperationException before any lookup.
        return new GetFamiliesByUserResponse
        {
            All = dataService.GetFamiliesByUser(request.Sender.UserId!.Value).Select(mapper.Map).ToArray()
        };
    }
}
