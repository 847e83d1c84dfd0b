/*
 * Two TypeScript-marked request and response pairs: one returns a Users string array that starts
 * empty rather than null, and one field-less pair for forcing an update, whose request and
 * response carry no fields.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Messages
{
	[TypeScriptMessage]
	public class GetMyAgoraUsersRequest : AbstractMessage
	{
		public GetMyAgoraUsersRequest()
		{
		}
	}

	[TypeScriptMessage]
	public class GetMyAgoraUsersResponse : AbstractMessage
	{
		public string[] Users { get; set; }
		public GetMyAgoraUsersResponse() 
		{
			Users = [];
		}
	}

	[TypeScriptMessage]
	public class ForceMyAgoraUpdateRequest : AbstractMessage
	{
		public ForceMyAgoraUpdateRequest() { }
	}

	[TypeScriptMessage]
	public class ForceMyAgoraUpdateResponse : AbstractMessage
	{
		public ForceMyAgoraUpdateResponse() { }
	}
}
