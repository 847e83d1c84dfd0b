/*
 * Checks an edited preparation type before saving and returns problems as notification messages
 * instead of throwing. Only the name is checked: it must be non-blank, and unique among stored
 * types ignoring case. An empty message array means the data passed.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;

public class ValidatePreparationTypeHandler : AutoCommitMessageHandler<ValidatePreparationTypeRequest>
{
	private readonly IPreparationTypeRepository repository;

	public ValidatePreparationTypeHandler(IPreparationTypeRepository repository)
	{
		this.repository = repository;
	}

	protected override AbstractMessage Process(ValidatePreparationTypeRequest request)
	{
		var messages = new List<NotificationMessageDTO>();
		ValidateName(request.Data, messages);
		return new ValidatePreparationTypeResponse() { Notification = new NotificationDTO { Messages = messages.ToArray() } };
	}

	private void ValidateName(PreparationTypeForEditionDTO data, ICollection<NotificationMessageDTO> messages)
	{
		// Trimming first makes a name made only of spaces count as empty: "   " trims to "".
		if (string.IsNullOrEmpty(data.Name.DefaultValue.Trim()))
		{
			messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_NAME_MUST_NOT_BE_EMPTY) });
		}
		// Lowercased names are compared and the entity with the same Id is skipped. Renaming
		// "Grill" to "grill" on itself therefore passes, while a new type (Id 0) named "GRILL"
		// fails when "Grill" exists.
		if (repository.FindAll().Any(s => s.Name.ToLower() == data.Name.DefaultValue.Trim().ToLower() && s.Id != data.Id))
		{
			messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_PREPARATION_TYPE_NAME_MUST_BE_UNIQUE) });
		}
	}
}
