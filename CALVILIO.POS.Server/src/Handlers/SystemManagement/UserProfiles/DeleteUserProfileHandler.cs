/*
 * Deletes a non-administrator user profile together with the two custom permissions it owns, and
 * records an audit event. Before deleting, the handler strips those permissions from every custom
 * profile and clears them on the profile itself. This order means nothing still points at a
 * permission when it is deleted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using NHibernate.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles;

public class DeleteUserProfileHandler
    : AutoCommitMessageHandler<DeleteUserProfileRequest>
{
    private readonly IUserProfileRepository repository;
    private readonly IAuditEventDAO auditory;
    private readonly ICustomPermissionRepository customPermissionRepository;

    public DeleteUserProfileHandler(IUserProfileRepository repository,
        IAuditEventDAO auditory, ICustomPermissionRepository customPermissionRepository)
    {
        this.repository = repository;
        this.auditory = auditory;
        this.customPermissionRepository = customPermissionRepository;
    }

    protected override AbstractMessage Process(DeleteUserProfileRequest request)
    {
        var profile = repository.FindById(request.Id);

        // Admin profiles are rejected here, before any data is changed.
        Check.Require(!profile.IsAdmin, "No se puede eliminar el perfil de administrador");

        // Any profile that is not an admin is treated as a CustomProfile. Any other subtype would
        // throw an InvalidCastException at this cast.
        CustomProfile customProfile = (CustomProfile)profile;
        // Both permissions are captured before the references on the profile are cleared, so they
        // can still be deleted afterwards.
        CustomPermission userEditionPermission = customProfile.UserEditionPermission;
        CustomPermission userDeletionPermission = customProfile.UserDeletionPermission;
        // This pass also covers the profile being deleted, because the query loads every
        // CustomProfile in the session.
        RemovePermissionFromExistingCustomProfiles(userEditionPermission, userDeletionPermission);
        customProfile.UserEditionPermission = null;
        customProfile.UserDeletionPermission = null;

        // The profile is deleted before the permissions it used to reference.
        repository.Delete(customProfile);
        customPermissionRepository.Delete(userEditionPermission);
        customPermissionRepository.Delete(userDeletionPermission);

        // The audit text uses the profile object read at the start, so it describes the profile
        // that was removed.
        auditory.Register(Audit
            .Event(AuditEventType.UserProfile_Delete, request)
            .Text(Res.Msg.MSG_USER_PROFILE_DELETED, Audit.String(profile)));

        return new DeleteUserProfileResponse();
    }

    /// <summary>
    /// Loads every CustomProfile through the current session and removes each given permission from
    /// each of them.
    /// </summary>
    private void RemovePermissionFromExistingCustomProfiles(params CustomPermission[] permissions)
    {
        var existingCustomProfiles = UnitOfWork.CurrentSession.QueryOver<CustomProfile>().List();
        foreach (var customProfile in existingCustomProfiles)
        {
            foreach (var permission in permissions)
            {
                customProfile.RemoveCustomPermission(permission);
            }
        }
    }
}
