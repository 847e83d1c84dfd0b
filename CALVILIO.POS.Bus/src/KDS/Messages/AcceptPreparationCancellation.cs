/*
 * Request and empty response for accepting the cancellation of preparation lines on a display; the
 * request starts with DisplayId 0 and an empty Lines array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class AcceptPreparationCancellationRequest : AbstractMessage
{
	public AcceptPreparationCancellationRequest()
	{
        Lines = [];
		DisplayId = 0;
    }
	
	public int DisplayId { get; set; }
	
	public TicketPreparationLineDTO[] Lines { get; set; }
}

[TypeScriptMessage]
public class AcceptPreparationCancellationResponse : AbstractMessage
{
}
