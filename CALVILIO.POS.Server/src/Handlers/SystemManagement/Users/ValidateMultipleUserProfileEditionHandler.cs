/*
 * Checks a bulk assignment of one profile to several users and reports problems as notification
 * messages. It does not stop the request. An empty message array means the assignment passed both
 * checks: a profile was chosen, and at least one administrator would remain.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Common.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users;

public class ValidateMultipleUserProfileEditionHandler
    : AutoCommitMessageHandler<ValidateMultipleUserProfileEditionRequest>
{
    private readonly IUserRepository repository;

    public ValidateMultipleUserProfileEditionHandler(IUserRepository repository)
    {
        this.repository = repository;
    }

    protected override AbstractMessage Process(ValidateMultipleUserProfileEditionRequest request)
    {
        List<NotificationMessageDTO> messages = [];

        // An Id of 0 means no saved profile was chosen. Data.Profile is dereferenced without a
        // null check, so it must be set.
        if (request.Data.Profile.Id == 0)
        {
            messages.Add(new()
            {
                PropertyName = "Profile",
                MessageText = Localize.Text(Res.Msg.MSG_PROFILE_MUST_BE_ASSIGNED),
            });
        }

        // When the target profile is an admin, no administrator can be lost, so the next check is
        // skipped.
        if (!request.Data.Profile.IsAdmin)
        {
            int[] userIdsInEdition = request.Data.Users.Select(x => x.Id).ToArray();

            var allUsers = repository.FindAll().ToArray();
            // Only ids that belong to stored users are matched. Ids in the request that are
            // unknown have no effect.
            var usersBeingModified = allUsers.Where(x => x.Id.IsIn(userIdsInEdition)).ToArray();

            // Every user being edited will lose admin rights, so only the users left outside the
            // edit set count. For example, with user 1 as admin and user 2 not, editing [1] leaves
            // {2}, which has no admin, so the message is added.
            if (allUsers.Except(usersBeingModified).ToArray().Any(x => x.Profile.IsAdmin) == false)
            {
                messages.Add(new()
                {
                    PropertyName = "Profile",
                    MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_USER_MUST_BE_ADMINISTRATOR),
                });
            }
        }

        return new ValidateMultipleUserProfileEditionResponse
        {
            Notification = new()
            {
                Messages = messages.ToArray()
            },
        };
    }
}
