/*
 * Stores a cash-control settings file from an edition DTO and records an audit event.
 * GetCashControlSettings turns the DTO into an entity, either a new one for id 0 (as the duplicate
 * handler produces) or the stored one for any other id. The trimmed fields are copied onto that
 * entity, it is saved, and the audit text then describes it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class SaveCashControlSettingsHandler : AutoCommitMessageHandler<SaveCashControlSettingsRequest>
{
    private readonly ISettingsFileRepository repository;
    private readonly IAuditEventDAO auditory;

    public SaveCashControlSettingsHandler(ISettingsFileRepository repository, IAuditEventDAO auditory)
    {
        this.repository = repository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(SaveCashControlSettingsRequest request)
    {
        var cashControlSettings = GetCashControlSettings(request.Data);

        repository.Save(cashControlSettings);

        // The audit text is taken from the entity after its fields have been replaced, so it
        // reflects the saved values rather than the previous ones.
        auditory.Register(Audit.Event(AuditEventType.CashControlSettings_Save, request).Text(Res.Msg.MSG_CASH_CONTROL_SETTINGS_SAVED, Audit.String(cashControlSettings)));

        return new SaveCashControlSettingsResponse();
    }

    private Domain.Restaurant.SettingsFile GetCashControlSettings(SettingsFileForEditionDTO dto)
    {
        // Id 0 creates a new entity. Any other id loads the stored file and modifies that instance
        // in place before Save.
        var cashControlSettings = dto.Id == 0 ? new Domain.Restaurant.SettingsFile() : repository.FindById(dto.Id);

        // Name and Content are trimmed, so " Main " is stored as "Main". Type is copied from the
        // DTO as sent, so the caller decides the file's type.
        cashControlSettings.Name = dto.Name.Trim();
        cashControlSettings.Type = dto.Type;
        cashControlSettings.Content = dto.Content.Trim();

        return cashControlSettings;
    }
}
