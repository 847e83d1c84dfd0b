/*
 * Deletes the cash-control settings file with the requested id and records an audit event
 * describing it. This handler does not check whether a POS still uses the file; that question is
 * answered separately by the can-delete request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Castle.Core;
using System;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class DeleteCashControlSettingsHandler : AutoCommitMessageHandler<DeleteCashControlSettingsRequest>
{
    private readonly ISettingsFileRepository settingsFileRepository;
    private readonly IAuditEventDAO auditory;

    public DeleteCashControlSettingsHandler(ISettingsFileRepository settingsFileRepository, IAuditEventDAO auditory)
    {
        this.settingsFileRepository = settingsFileRepository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(DeleteCashControlSettingsRequest message)
    {
        // The entity is loaded before the delete so that the same object can be deleted and then
        // still describe itself in the audit text.
        var settingsFile = settingsFileRepository.FindById(message.Id);

        settingsFileRepository.Delete(settingsFile);

        // The audit text is built from the entity loaded before deletion, so it can still describe
        // the file after it has been removed.
        auditory.Register(Audit.Event(AuditEventType.CashControlSettings_Delete, message).Text(Res.Msg.MSG_CASH_CONTROL_SETTINGS_DELETED, Audit.String(settingsFile)));

        return new DeleteCashControlSettingsResponse();
    }
}
