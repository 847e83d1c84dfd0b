/*
 * TypeScript-marked request and response pair: a field-less request and a response holding a
 * LanguageDTO array that starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Messages
{
	[TypeScriptMessage]
	public class GetAvailableLanguagesRequest : AbstractMessage
	{
		public GetAvailableLanguagesRequest() { }
	}

	[TypeScriptMessage]
	public class GetAvailableLanguagesResponse : AbstractMessage
	{
		public GetAvailableLanguagesResponse() 
		{
			Languages = [];
		}
		public LanguageDTO[] Languages { get; set; }
	}
}
