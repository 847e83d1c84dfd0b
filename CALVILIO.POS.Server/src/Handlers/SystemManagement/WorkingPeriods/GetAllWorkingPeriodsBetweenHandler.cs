/*
 * Returns the working periods between two dates, limited to the POS groups the requesting user may
 * see. The allowed group ids come from the group repository: all of them when the user is valid
 * for all groups, otherwise only those whose id matches a group in the user's ValidPosGroups.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class GetAllWorkingPeriodsBetweenHandler : AutoCommitMessageHandler<GetAllWorkingPeriodsBetweenRequest>
{
    private readonly IWorkingPeriodDAO dao;
    private readonly IUserRepository userRepository;
    private readonly IPosGroupRepository posGroupRepository;

    public GetAllWorkingPeriodsBetweenHandler(IWorkingPeriodDAO dao, IUserRepository userRepository, IPosGroupRepository posGroupRepository)
    {
        this.dao = dao;
        this.userRepository = userRepository;
        this.posGroupRepository = posGroupRepository;
    }

    protected override AbstractMessage Process(GetAllWorkingPeriodsBetweenRequest request)
    {
        var user = userRepository.FindById(request.Sender.UserId!.Value);
        // Matching is by Id against the repository's groups, so a group listed on the user but
        // absent from the repository is dropped. A user with no flag and no groups yields an empty
        // array, which is passed to GetBetween unchanged.
        var posGroupsAllowed = posGroupRepository.FindAll().Where(x => user.ValidForAllPosGroups || user.ValidPosGroups.Any(pg => pg.Id == x.Id)).Select(x => x.Id).ToArray();

        return new GetAllWorkingPeriodsBetweenResponse
        {
            All = dao.GetBetween(request.From, request.To, posGroupsAllowed)
        };
    }
}
