/*
 * Request with an optional workplace id, null by default, and a reply whose HubCommsDTO array
 * starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage]
public class GetHubCommsRequest : AbstractMessage
{
	public GetHubCommsRequest()
	{
		WorkplaceId = null;
	}

	public int? WorkplaceId { get; set; }
}

[TypeScriptMessage]
public class GetHubCommsResponse : AbstractMessage
{
	public GetHubCommsResponse()
	{
		Comms = new HubCommsDTO[0];
	}

	public HubCommsDTO[] Comms { get; set; }
}
