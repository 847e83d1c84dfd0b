/*
 * Request for one workplace id, 0 by default, and a reply holding an EntitySummaryDTO array; its
 * Summary starts as an empty array set by a collection expression.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage]
public class GetWorkplaceDataSummaryRequest : AbstractMessage
{
	public GetWorkplaceDataSummaryRequest()
	{
		WorkplaceId = 0;
	}
	public int WorkplaceId { get; set; }
}

[TypeScriptMessage]
public class GetWorkplaceDataSummaryResponse : AbstractMessage
{
	public GetWorkplaceDataSummaryResponse()
	{
		Summary = [];
	}

	public EntitySummaryDTO[] Summary { get; set; }
}
