/*
 * Creates or updates a custom user profile from its edition DTO, then saves it and audits it.
 * GetUserProfile loads or creates the profile, rejects anything that is not a CustomProfile, and
 * fills the name and both permission sets from the DTO's permission ids. It also keeps two
 * per-profile admin permissions, one for editing and one for deleting users, named after the
 * profile.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Localization;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles
{
    public class SaveUserProfileHandler : AutoCommitMessageHandler<SaveUserProfileRequest>
    {
        private readonly IUserProfileRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ICustomPermissionRepository customPermissionRepository;

        public SaveUserProfileHandler(IUserProfileRepository repository, IAuditEventDAO auditory, ICustomPermissionRepository customPermissionRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.customPermissionRepository = customPermissionRepository;
        }

        protected override AbstractMessage Process(SaveUserProfileRequest request)
        {
            var profile = GetUserProfile(request.Data);
            repository.Save(profile);
            auditory.Register(Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.UserProfile_Save, request).Text(Msg.MSG_USER_PROFILE_SAVED, Services.Audit.String(profile)).Details(Services.Audit.Details(profile)));
            return new SaveUserProfileResponse();
        }

        UserProfile GetUserProfile(UserProfileForEditionDTO dto)
        {
            var profile = dto.Id == 0
                              ? (UserProfile) new CustomProfile()
                              : repository.FindById(dto.Id);
            // This check rejects a loaded profile that is not a CustomProfile, and also a missing
            // one, because null is not a CustomProfile. The casts below depend on it.
            DBC.Check.Require(profile is CustomProfile, "Se ha intentado guardar un UserProfile que no existe o que es el AdminProfile");
            // The name must be set before the two AddOrUpdate calls, because they build the
            // permission names from profile.Name.
            profile.Name = dto.Name.Trim();
            ((CustomProfile) profile).SetPermissions(GetPermissions(dto));
            ((CustomProfile) profile).SetCustomPermissions(GetCustomPermissions(dto));
            AddOrUpdateUserEditionPermission(dto, (CustomProfile) profile);
            AddOrUpdateUserDeletionPermission(dto, (CustomProfile) profile);
            return profile;
        }

        /// <summary>
        /// For an existing profile the permission is renamed in place to match the profile's
        /// current name. For a new profile a new Admin-type CustomPermission is created, saved and
        /// attached.
        /// </summary>
        private void AddOrUpdateUserEditionPermission(UserProfileForEditionDTO dto, CustomProfile profile)
        {
            if (dto.Id != 0)
                profile.UserEditionPermission.Name = Localize.Text(Const.ENUM_PERMISSION_USER_CREATE_OR_MODIFY_FOR_PROFILE, profile.Name);
            else
            {
                var permission = new CustomPermission
                    (
                    Localize.Text(Const.ENUM_PERMISSION_USER_CREATE_OR_MODIFY_FOR_PROFILE, profile.Name),
                    CustomPermissionApplicationType.Admin
                    );
                customPermissionRepository.Save(permission);
                profile.UserEditionPermission = permission;
            }
        }

        /// <summary>
        /// Follows the same create-or-rename logic as the edition permission, using the delete text
        /// constant.
        /// </summary>
        private void AddOrUpdateUserDeletionPermission(UserProfileForEditionDTO dto, CustomProfile profile)
        {
            if (dto.Id != 0)
                profile.UserDeletionPermission.Name = Localize.Text(Const.ENUM_PERMISSION_USER_DELETE_FOR_PROFILE, profile.Name);
            else
            {
                var permission = new CustomPermission
                    (
                    Localize.Text(Const.ENUM_PERMISSION_USER_DELETE_FOR_PROFILE, profile.Name),
                    CustomPermissionApplicationType.Admin
                    );
                customPermissionRepository.Save(permission);
                profile.UserDeletionPermission = permission;
            }
        }

        /// <summary>
        /// The same dto.Permissions id list feeds this method and GetPermissions. Here ids are
        /// matched against stored custom permission ids; there they are matched against Permission
        /// values cast to int, so one id can select an entry of each kind.
        /// </summary>
        IEnumerable<CustomPermission> GetCustomPermissions(UserProfileForEditionDTO dto)
        {
            return
                customPermissionRepository.FindAll().Where(p => dto.Permissions.Any(x => x.Id == p.Id)).ToArray();
        }

        /// <summary>
        /// Keeps the PermissionHelper values whose integer value appears among the DTO ids. Ids
        /// that match no value are ignored.
        /// </summary>
        static IEnumerable<Permission> GetPermissions(UserProfileForEditionDTO dto)
        {
            return PermissionHelper.GetPermissions().Where(p => dto.Permissions.Any(x => x.Id == (int) p))
                .ToArray();
        }
    }
}
