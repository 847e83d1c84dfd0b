/*
 * Stores a preparation type from its edition DTO, then its translated name, then an audit event.
 * GetPreparationType either creates a new entity (Id 0) or loads the stored one, and copies in the
 * trimmed default-language name. The entity is saved before the translation key is built from its
 * Id.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Localization;
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;
public class SavePreparationTypeHandler : AutoCommitMessageHandler<SavePreparationTypeRequest> {
	private readonly IPreparationTypeRepository repository;
	private readonly IAuditEventDAO auditory;
	private readonly ITranslatableStringDAO translatableStringDAO;

	public SavePreparationTypeHandler(IPreparationTypeRepository repository, IAuditEventDAO auditory, ITranslatableStringDAO translatableStringDAO) {
		this.repository = repository;
		this.auditory = auditory;
		this.translatableStringDAO = translatableStringDAO;
	}

	protected override AbstractMessage Process(SavePreparationTypeRequest request) {
		var preparationType = GetPreparationType(request.Data);
		repository.Save(preparationType);
		// The key reads preparationType.Id only after repository.Save. The callback lets the DAO
		// write a name value back onto the entity.
		translatableStringDAO.Save(DBTranslationKeys.PreparationTypeName(preparationType.Id), request.Data.Name, x => preparationType.Name = x);
		// The audit runs last, so its text and details reflect the entity after both saves and
		// after any name set by the callback.
		auditory.Register(Audit.Event(AuditEventType.PreparationType_Save, request)
			.Text(Msg.MSG_PREPARATION_TYPE_SAVED, Audit.String(preparationType)).Details(Audit.Details(preparationType)));

		return new SavePreparationTypeResponse();
	}

	private PreparationType GetPreparationType(PreparationTypeForEditionDTO dto) {
		// Id 0 marks a new preparation type. Any other Id loads the stored one, whose name is then
		// overwritten.
		var preparationType = dto.Id == 0 ? new PreparationType() : repository.FindById(dto.Id);
		// Only the default value is trimmed and set on the entity. The whole dto.Name goes to
		// translatableStringDAO in Process.
		preparationType.Name = dto.Name.DefaultValue.Trim();
		return preparationType;
	}
}
