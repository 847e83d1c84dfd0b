/*
 * Deletes a custom action button together with the custom permission attached to it. Process loads
 * the button, hands it to the static DeleteCustomActionButton, then audits the deletion using the
 * button's string form. The static helper deletes the button and strips its permission from every
 * custom profile returned by an unfiltered query on the current unit-of-work session. Only after
 * that does it delete the permission itself.
 */
using System.Collections.Generic;
using System.Linq;

using BusSecurity = CALVILIO.POS.Bus.Security;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class DeleteCustomActionButtonHandler : AutoCommitMessageHandler<DeleteCustomActionButtonRequest>
{
    private readonly ICustomActionButtonRepository customActionButtonRepository;
    private readonly ICustomPermissionRepository customPermissionRepository;
    private readonly IAuditEventDAO auditory;

    public DeleteCustomActionButtonHandler(
        ICustomActionButtonRepository customActionButtonRepository,
        IAuditEventDAO auditory,
        ICustomPermissionRepository customPermissionRepository)
    {
        this.customActionButtonRepository = customActionButtonRepository;
        this.auditory = auditory;
        this.customPermissionRepository = customPermissionRepository;
    }

    protected override AbstractMessage Process(DeleteCustomActionButtonRequest message)
    {
        var button = customActionButtonRepository.FindById(message.Id);
        DeleteCustomActionButton(button, customActionButtonRepository, customPermissionRepository);
        auditory.Register(CALVILIO.POS.Server.Services.Audit.Event(BusSecurity.DTOs.AuditEventType.CustomActionButton_Delete, message).Text(Msg.MSG_CUSTOM_ACTION_BUTTON_DELETED, Audit.String(button)));
        return new DeleteCustomActionButtonResponse();
    }

    /// <summary>
    /// Takes the repositories as arguments rather than using the handler's fields, and needs
    /// UnitOfWork.CurrentSession to be open because the profile query reads it.
    /// </summary>
    public static void DeleteCustomActionButton(CustomActionButton button, ICustomActionButtonRepository actionButtonRepository, ICustomPermissionRepository permissionRepository)
    {
        actionButtonRepository.Delete(button);
        GetCustomProfilesIncludingDeletedOnes()
            .ToList()
            .ForEach(p => p.RemoveCustomPermission(button.Permission));

        // The permission is deleted last, after every loaded profile has dropped its reference to
        // it.
        permissionRepository.Delete(button.Permission);
    }

    private static IEnumerable<CustomProfile> GetCustomProfilesIncludingDeletedOnes()
    {
        // QueryOver has no restriction here, so the list holds every CustomProfile the session can
        // load.
        return UnitOfWork.CurrentSession.QueryOver<CustomProfile>().List();
    }
}
