/*
 * Request and empty response for accepting served preparation lines on the display named by
 * DisplayId, with the served Lines and a separate CancelledLines array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class AcceptServedPreparationRequest : AbstractMessage
{
	/// <summary>
	/// Only DisplayId and Lines get starting values here, as 0 and an empty array.
	/// </summary>
	public AcceptServedPreparationRequest()
	{
        DisplayId = 0;
        Lines = [];
    }
	
	/// <summary>
	/// Gets or sets the value of Lines.
	/// </summary>
	public TicketPreparationLineDTO[] Lines { get; set; }

	public TicketPreparationLineDTO[] CancelledLines { get; set; }

    public int DisplayId { get; set; }
}

[TypeScriptMessage]
public class AcceptServedPreparationResponse : AbstractMessage
{
}
