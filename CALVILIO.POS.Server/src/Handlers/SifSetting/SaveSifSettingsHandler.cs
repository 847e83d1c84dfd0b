/*
 * Creates or updates SIF settings from an edit DTO. GetSifSettings either makes a new entity or
 * loads the stored one and copies the DTO fields onto it. Process then saves that entity and
 * registers an audit event built from the DTO.
 */
namespace CALVILIO.POS.Server.Handlers.SifSetting;

using System;
using Bus.SystemManagement.DTOs;
using Bus.SystemManagement.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Domain.Restaurant;
using Services;

public class SaveSifSettingsHandler : AutoCommitMessageHandler<SaveSifSettingsRequest>
{
	private readonly IAuditEventDAO auditory;
private readonly ISifSettingsRepository repository;

public SaveSifSettingsHandler(ISifSettingsRepository repository, IAuditEventDAO auditory)
{
this.repository = repository;
this.auditory = auditory;
}

protected override AbstractMessage Process(SaveSifSettingsRequest request)
{
var entity = GetSifSettings(request.Data);
this.repository.Save(entity);
// The audit text and details describe the incoming DTO, not the saved entity.
this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SifSettings_Save, request)
.Text(POS.Common.Localization.Res.Msg.MSG_SIF_SETTINGS_SAVED, Audit.String(request.Data))
.Details(Audit.Details(request.Data)));

return new SaveSifSettingsResponse();
}

private SifSettings GetSifSettings(SifSettingsForEditionDTO dto)
{
// Id 0 means a new record, as produced by the duplicate handler. Any other id loads the existing
// entity, so the save updates it in place.
var entity = dto.Id == 0
? new SifSettings()
: this.repository.FindById(dto.Id);
// CIF and fiscal name are trimmed before storing. Certificate content, file name and password are
// copied exactly as given, so an empty certificate in the DTO replaces the stored one.
entity.Cif = dto.Cif.Trim();
entity.FiscalName = dto.FiscalName.Trim();
entity.CertFileContent = dto.CertFile.Data;
entity.CertFileName = dto.CertFile.FileName;
entity.CertPassword = dto.CertPassword;
entity.VerifactuScheduleActivation = dto.VerifactuScheduleActivation;

return entity;
}
}
