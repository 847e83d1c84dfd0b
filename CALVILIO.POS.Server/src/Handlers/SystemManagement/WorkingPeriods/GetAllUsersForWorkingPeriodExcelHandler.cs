/*
 * Lists the users the requester may pick for a working-period export. Every stored user is loaded,
 * kept if their POS groups pass the subset test against the requester, and mapped to a list DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class GetAllUsersForWorkingPeriodExcelHandler : AutoCommitMessageHandler<GetAllUsersForWorkingPeriodExcelRequest>
{
    private readonly IUserRepository userRepository;
    private readonly IMapper<User, UserInListDTO> mapper;

    public GetAllUsersForWorkingPeriodExcelHandler(IUserRepository userRepository, IMapper<User, UserInListDTO> mapper)
    {
        this.userRepository = userRepository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllUsersForWorkingPeriodExcelRequest request)
    {
        var user = userRepository.FindById(request.Sender.UserId!.Value);
        // Filtering happens in memory over the full FindAll result. The test is called on each
        // candidate with the requester as argument, and the output keeps FindAll's order.
        var availableUsers = userRepository.FindAll()
                                           .Where(u => u.PosGroupsAreASubsetOf(user))
                                           .Select(mapper.Map)
                                           .ToArray();
        return new GetAllUsersForWorkingPeriodExcelResponse { AvailableUsers = availableUsers };
    }
}
