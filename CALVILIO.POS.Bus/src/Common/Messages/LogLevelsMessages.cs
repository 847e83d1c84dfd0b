/*
 * Two TypeScript-marked request and response pairs for reading and setting three log levels: root,
 * integration services and interceptor. Levels travel as plain strings with no defaults, so any
 * level left unset is null; the set response carries no data of its own.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Messages
{
	[TypeScriptMessage]
	public class GetLogLevelRequest : AbstractMessage
	{
		public GetLogLevelRequest()
		{
		}
	}

	[TypeScriptMessage]
	public class GetLogLevelResponse : AbstractMessage
	{
		public string RootLevel { get; set; }
		public string IntegrationServicesLevel { get; set; }
		public string InterceptorLevel { get; set; }
		public GetLogLevelResponse() {}
	}

	[TypeScriptMessage]
	public class SetLogLevelRequest : AbstractMessage
	{
		public string RootLevel { get; set; }
		public string IntegrationServicesLevel { get; set; }
		public string InterceptorLevel { get; set; }
		public SetLogLevelRequest() {}
	}

	[TypeScriptMessage]
	public class SetLogLevelResponse : AbstractMessage
	{
		public SetLogLevelResponse() { }
	}
}
