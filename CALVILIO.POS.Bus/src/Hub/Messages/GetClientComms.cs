/*
 * Empty request paired with a reply whose HubClientCommsDTO starts null, so readers must check
 * Comms before use.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage]
public class GetClientCommsRequest : AbstractMessage
{
}

[TypeScriptMessage]
public class GetClientCommsResponse : AbstractMessage
{
	public GetClientCommsResponse()
	{
		Comms = null;
	}
	public HubClientCommsDTO Comms { get; set; }
}
