/*
 * Creates or updates a smart-menu workplace group settings record from the submitted DTO, then
 * audits it. The record is looked up by id, and a new one is built with the DTO name when none is
 * found. Its base menu id and its whole set of per-workplace menu assignments are then replaced
 * from the DTO before saving.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using System.Linq;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings;

public class SaveSmartMenuWorkplaceGroupSettingsHandler
    : AutoCommitMessageHandler<SaveSmartMenuWorkplaceGroupSettingsRequest>
{
    private readonly ISmartMenuWorkplaceGroupSettingsRepository repository;
    private readonly IAuditEventDAO auditory;

    public SaveSmartMenuWorkplaceGroupSettingsHandler(ISmartMenuWorkplaceGroupSettingsRepository repository,
        IAuditEventDAO auditory)
    {
        this.repository = repository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(SaveSmartMenuWorkplaceGroupSettingsRequest request)
    {
        var settingsDto = request.Data;

        // A lookup that finds nothing falls back to a new entity, so one path covers both insert
        // and update.
        var menuSetting = repository.FindById(settingsDto.Id) ??
                          new CALVILIO.POS.Domain.Restaurant.SmartMenuWorkplaceGroupSettings(settingsDto.Name);
        
        menuSetting.BaseDigitalMenuId = settingsDto.BaseDigitalMenu.GlobalId;
        
        // Each DTO entry becomes one workplace-to-menu pairing keyed by global ids. The LINQ
        // projection is deferred, so nothing is read from the entries until the sequence is
        // enumerated.
        var workplaceSettings =  settingsDto.Settings.Select(x=> new DigitalMenuByWorkplaceSettings(x.Workplace.GlobalId, x.DigitalMenu.GlobalId, x.AdditionalInfo));
        
        menuSetting.SetWorkplaceSettings(workplaceSettings);
        
        // The name is assigned on the update path too, which lets a rename take effect; for a new
        // entity it repeats the constructor's value.
        menuSetting.Name = request.Data.Name;
        
        repository.Save(menuSetting);
        
        
        // Auditing after the save means the audit string and details describe the saved state.
        auditory.Register(Audit
            .Event(AuditEventType.Workplace_Save, request)
            .Text(Msg.MSG_WORKPLACE_UPDATED, Audit.String(menuSetting))
            .Details(Audit.Details(menuSetting)));

        return new SaveSmartMenuWorkplaceGroupSettingsResponse();
    }
}
