/*
 * Request naming one workplace by integer id, 0 by default, answered by an empty reply carrying no
 * data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage]
public class CancelWorkPlaceUpdateRequest : AbstractMessage
{
	public CancelWorkPlaceUpdateRequest()
	{
		WorkplaceId = 0;
	}
	public int WorkplaceId { get; set; }
}

[TypeScriptMessage]
public class CancelWorkPlaceUpdateResponse : AbstractMessage
{
}
