/*
 * Collects the email addresses of the accounts configured on every workplace whose integration is
 * enabled, flattened into one array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Common;

public class GetMyAgoraUsersHandler : AutoCommitMessageHandler<GetMyAgoraUsersRequest>
{
    private readonly IWorkplaceRepository workplaceRepository;

    public GetMyAgoraUsersHandler(IWorkplaceRepository workplaceRepository)
    {
        this.workplaceRepository = workplaceRepository;
    }

    protected override AbstractMessage Process(GetMyAgoraUsersRequest request)
    {
        var workplaces = workplaceRepository.FindAll();
        // Disabled workplaces contribute nothing. The same email on several workplaces appears
        // once per workplace because no Distinct is applied, and with no enabled workplace the
        // array is empty.
        return new GetMyAgoraUsersResponse
        {
            Users = workplaces
                .Where(w => w.MyAgoraConfiguration.Enabled)
                .SelectMany(w => 
                    w.MyAgoraConfiguration.MyAgoraAccounts.Select(ma => ma.Email))
                .ToArray()
        };
    }
}
