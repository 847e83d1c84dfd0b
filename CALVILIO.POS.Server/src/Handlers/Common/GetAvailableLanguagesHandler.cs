/*
 * Lists the language codes the provider reports and pairs each code with a display name from the
 * converter, inside an auto-committed transaction.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Common
{
	public class GetAvailableLanguagesHandler : AutoCommitMessageHandler<GetAvailableLanguagesRequest>
	{
		private readonly ILanguageProvider languageProvider;
		private readonly ILanguageNameConverter languageNameConverter;

		public GetAvailableLanguagesHandler(ILanguageProvider languageProvider, ILanguageNameConverter languageNameConverter)
		{
			this.languageProvider = languageProvider;
			this.languageNameConverter = languageNameConverter;
		}

		protected override AbstractMessage Process(GetAvailableLanguagesRequest request)
		{
			var languages = languageProvider.GetAvailableLanguageCodes();

			// ToArray runs the Select at once, so GetName is called once per code here, inside the
			// transaction, and not later during serialization. An empty code list gives an empty
			// array.
			return new GetAvailableLanguagesResponse
			{
				Languages = languages.Select(x => new LanguageDTO
				{
					Code = x,
					Name = languageNameConverter.GetName(x)
				}).ToArray()
			};
		}
	}
}
