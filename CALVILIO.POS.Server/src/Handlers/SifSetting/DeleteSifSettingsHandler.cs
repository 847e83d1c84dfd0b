/*
 * Deletes one SIF settings record by id and records an audit event naming the deleted record's
 * fiscal name and CIF.
 */
namespace CALVILIO.POS.Server.Handlers.SifSetting;

using Bus.SystemManagement.DTOs;
using Bus.SystemManagement.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Services;

public class DeleteSifSettingsHandler : AutoCommitMessageHandler<DeleteSifSettingsRequest>
{
	private readonly IAuditEventDAO auditory;
	private readonly ISifSettingsRepository repository;

	public DeleteSifSettingsHandler(ISifSettingsRepository repository, IAuditEventDAO auditory)
	{
		this.repository = repository;
		this.auditory = auditory;
	}

	protected override AbstractMessage Process(DeleteSifSettingsRequest request)
	{
		var settings = this.repository.FindById(request.Id);
		this.repository.Delete(settings);
		// The entity loaded before deletion is still in memory, so its fiscal name and CIF can be
		// quoted in the audit text after Delete.
		this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SifSettings_Delete, request)
			.Text(POS.Common.Localization.Res.Msg.MSG_SIF_SETTINGS_DELETED, settings.FiscalName, settings.Cif));

		return new DeleteSifSettingsResponse();
	}
}
