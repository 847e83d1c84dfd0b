/*
 * Request and empty response for marking preparation lines as finished cooking on a display; the
 * request carries the finished Lines and a separate CancelledLines array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class FinishCookingRequest : AbstractMessage
{
	/// <summary>
	/// Every property starts at 0 or an empty array, so an array the sender never sets is empty
	/// rather than null.
	/// </summary>
	public FinishCookingRequest()
	{
        DisplayId = 0;
        Lines = [];
        CancelledLines = [];
    }
	
	/// <summary>
	/// Gets or sets the value of Lines.
	/// </summary>
	public TicketPreparationLineDTO[] Lines { get; set; }

    public TicketPreparationLineDTO[] CancelledLines { get; set; }

    public int DisplayId { get; set; }
}

[TypeScriptMessage]
public class FinishCookingResponse : AbstractMessage
{
}
