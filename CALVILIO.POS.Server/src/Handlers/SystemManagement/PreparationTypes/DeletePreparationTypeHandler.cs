/*
 * Deletes a preparation type by Id and records an audit event that names the deleted entity. No
 * check of printer or product usage is made here. The can-delete request answers that question
 * separately.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;

public class DeletePreparationTypeHandler : AutoCommitMessageHandler<DeletePreparationTypeRequest>
{
	private readonly IPreparationTypeRepository preparationTypeRepository;
	private readonly IAuditEventDAO auditory;

	public DeletePreparationTypeHandler(IPreparationTypeRepository preparationTypeRepository, IAuditEventDAO auditory)
	{
		this.preparationTypeRepository = preparationTypeRepository;
		this.auditory = auditory;
	}

	protected override AbstractMessage Process(DeletePreparationTypeRequest message)
	{
		var toDelete = preparationTypeRepository.FindById(message.Id);
		preparationTypeRepository.Delete(toDelete);
		// The audit text is built from toDelete after Delete, using the entity still held in
		// memory. The original message is passed to the event as well.
		auditory.Register(Audit.Event(AuditEventType.PreparationType_Delete, message).Text(Msg.MSG_PREPARATION_TYPE_DELETED, Audit.String(toDelete)));
		return new DeletePreparationTypeResponse();
	}
}
