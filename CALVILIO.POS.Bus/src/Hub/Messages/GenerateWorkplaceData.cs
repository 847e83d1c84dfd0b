/*
 * Blocking request listing workplace ids in an array that starts empty rather than null, with an
 * empty reply.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GenerateWorkplaceDataRequest : AbstractMessage
{
	public GenerateWorkplaceDataRequest()
	{
		WorkplaceIds = new int[0];
	}
	public int[] WorkplaceIds { get; set; }
}

[TypeScriptMessage]
public class GenerateWorkplaceDataResponse : AbstractMessage
{
}
