/*
 * Answers whether the sender may edit a given user or, when the id is zero, create a new one.
 * Editing defers to the sender's CanEdit rule on the target. Creation is allowed by the general
 * create-or-modify permission, or by holding a custom permission that some custom profile names as
 * its user-edition permission. Allow and Disallow build the two response shapes.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class CanEditUserHandler : AutoCommitMessageHandler<CanEditUserRequest>
    {
        private readonly IUserRepository repository;
        private readonly IUserProfileRepository profileRepository;

        public CanEditUserHandler(IUserRepository repository, IUserProfileRepository profileRepository)
        {
            this.repository = repository;
            this.profileRepository = profileRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CanEditUserRequest request)
        {
            var current = this.repository.FindById(request.Sender.UserId.Value);
            // Id zero marks a user not yet saved, so there is no target to load and only creation
            // rights matter.
            if (request.Id == 0)
            {
                return this.CanCreateAnyKindOfUser(current);
            }

            var toBeEdited = this.repository.FindById(request.Id);
            if (!current.CanEdit(toBeEdited, out string reason))
            {
                return Disallow(reason);
            }

            return Allow();
        }

        private CanEditUserResponse CanCreateAnyKindOfUser(User current)
        {
            if (current.Profile.GetPermissions().Contains(Permission.User_CreateOrModify))
            {
                return Allow();
            }

            // Gathers the edition permission of every custom profile; other profile kinds
            // contribute nothing here.
            var customPermissions = this.profileRepository.FindAll()
                                                          .OfType<CustomProfile>()
                                                          .Select(x => x.UserEditionPermission)
                                                          .ToArray();
            // One match is enough: holding permission P allows creation when at least one custom
            // profile lists P as its UserEditionPermission, while an empty intersection refuses.
            var intersect = current.Profile.GetCustomPermissions().Intersect(customPermissions);
            if (!intersect.Any())
            {
                return Disallow(Localize.Text(Res.Msg.MSG_USER_DOES_NOT_HAVE_PERMISSION_TO_CREATE_ANY_KIND_OF_USER));
            }

            return Allow();
        }

        private static CanEditUserResponse Allow()
        {
            return new CanEditUserResponse { CanBeEdited = true, Reason = string.Empty };
        }

        private static CanEditUserResponse Disallow(string reason)
        {
            return new CanEditUserResponse { CanBeEdited = false, Reason = reason };
        }
    }
}
