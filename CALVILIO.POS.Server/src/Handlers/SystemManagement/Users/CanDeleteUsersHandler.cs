/*
 * Answers whether a batch of users can be deleted together, checking only that some administrator
 * outside the batch remains.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class CanDeleteUsersHandler : AutoCommitMessageHandler<CanDeleteUsersRequest>
    {
        private readonly IUserRepository repository;

        public CanDeleteUsersHandler(IUserRepository repository)
        {
            this.repository = repository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteUsersRequest request)
        {
            // Reason is always filled with the administrator message, even when CanBeDeleted is
            // true; with Ids {1, 2} and users 1 and 2 as the only admins, no admin is left and the
            // answer is false.
            return new CanDeleteUsersResponse
            {
                CanBeDeleted = this.repository.FindAll().Any(x => !x.Id.IsIn(request.Ids) && x.Profile.IsAdmin),
                Reason = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_USER_MUST_BE_ADMINISTRATOR)
            };
        }
    }
}
