/*
 * Builds session DTOs for a user, either tied to a POS or for web administration, each with a
 * default language code.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public interface ISessionDTOFactory
	{
		SessionDTO CreateForPos(PosBase pos, User user, string defaultLanguageCode);
		SessionDTO CreateForWebAdmin(User user, string defaultLanguageCode);
	}
}
