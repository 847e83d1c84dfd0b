/*
 * Answers whether a user profile can be deleted, refusing administrator profiles outright and any
 * profile still assigned to at least one user. All users are loaded before the checks, and the
 * answer reuses the user-deletion response type with its localized reason.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class CanDeleteUserProfileHandler : AutoCommitMessageHandler<CanDeleteUserProfileRequest>
    {
        private readonly IUserProfileRepository repository;
        private readonly IUserRepository userRepository;

        public CanDeleteUserProfileHandler(IUserProfileRepository repository, IUserRepository userRepository)
        {
            this.repository = repository;
            this.userRepository = userRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteUserProfileRequest request)
        {
            var toDelete = this.repository.FindById(request.Id);
            var allUsers = this.userRepository.FindAll();
            // Administrator profiles are refused before the usage check, so they are never
            // deletable even when no user holds them.
            if (toDelete.IsAdmin)
            {
                return new CanDeleteUserResponse
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Res.Msg.MSG_CANNOT_DELETE_ADMIN_USER_PROFILE, toDelete.Name)
                };
            }

            // object.Equals tolerates users whose profile is null and otherwise compares through
            // the profile's own Equals.
            if (allUsers.Any(x => object.Equals(x.Profile, toDelete)))
            {
                return new CanDeleteUserResponse
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Res.Msg.MSG_CANNOT_DELETE_PROFILE, toDelete.Name)
                };
            }

            return new CanDeleteUserResponse { CanBeDeleted = true, Reason = string.Empty };
        }
    }
}
