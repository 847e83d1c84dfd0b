/*
 * Checks the name of a settings file being edited and returns any problems as a NotificationDTO.
 * Validate gathers messages from ValidateName into a list and copies them out, so a valid name
 * yields an empty array.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services
{
	public static class SettingsFileForEditionDTOValidator
	{
		public static NotificationDTO Validate(SettingsFileForEditionDTO dto, IEnumerable<SettingsFile> allFiles)
		{
			var result = new List<NotificationMessageDTO>();
			ValidateName(dto, result, allFiles);
			return new NotificationDTO { Messages = result.ToArray() };
		}

		private static void ValidateName(SettingsFileForEditionDTO data, ICollection<NotificationMessageDTO> messages, IEnumerable<SettingsFile> allFiles)
		{
			// The name is trimmed first, so a whitespace-only name counts as empty; a null Name
			// throws instead.
			if (string.IsNullOrEmpty(data.Name.Trim()))
				messages.Add(new NotificationMessageDTO
				             	{
				             		PropertyName = "Name",
				             		MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_NOT_BE_EMPTY)
				             	});
			// The uniqueness check ignores case, applies only within the same Type, and skips the
			// file with the same Id, so re-saving an unchanged file is not flagged.
			if (allFiles.Any(s => s.Id != data.Id && s.Name.ToLower() == data.Name.Trim().ToLower() && s.Type == data.Type))
				messages.Add(new NotificationMessageDTO
				             	{
				             		PropertyName = "Name",
				             		MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE)
				             	});
		}
	}
}
