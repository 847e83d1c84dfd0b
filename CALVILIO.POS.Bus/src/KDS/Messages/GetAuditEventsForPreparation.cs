using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

/// <summary>
/// Keyed by TicketId alone, unlike the KDS requests that also carry DisplayId.
/// </summary>
[TypeScriptMessage]
public class GetAuditEventsForPreparationRequest : AbstractMessage
{
	public GetAuditEventsForPreparationRequest()
	{
		TicketId = 0;
	}
	
	/// <summary>
	/// Gets or sets the value of TicketId.
	/// </summary>
	public int TicketId { get; set; }
}

[TypeScriptMessage]
public class GetAuditEventsForPreparationResponse : AbstractMessage
{
	public GetAuditEventsForPreparationResponse()
	{
		// Events starts empty.
		Events = [];
	}
	
	/// <summary>
	/// Gets or sets the value of Events.
	/// </summary>
	public AuditEventDTO[] Events { get; set; }
}
