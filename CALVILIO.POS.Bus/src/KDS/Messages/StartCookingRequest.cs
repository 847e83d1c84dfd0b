/*
 * Request to start cooking preparation lines on the display named by DisplayId, with Lines and
 * CancelledLines both starting as empty arrays.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class StartCookingRequest : AbstractMessage
{
	public StartCookingRequest()
	{
        DisplayId = 0;
        Lines = [];
		CancelledLines = [];
	}

    public int DisplayId { get; set; }

    /// <summary>
    /// Gets or sets the value of Lines.
    /// </summary>
    public TicketPreparationLineDTO[] Lines { get; set; }
	
	public TicketPreparationLineDTO[] CancelledLines { get; set; }
}
