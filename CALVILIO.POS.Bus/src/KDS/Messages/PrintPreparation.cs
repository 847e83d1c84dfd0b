/*
 * The request names a display, a ticket and a preparation order by id, each 0 by default; the
 * response has no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class PrintPreparationRequest : AbstractMessage
{
	public PrintPreparationRequest()
	{
        DisplayId = 0;
        TicketId = 0;
		PreparationOrderId = 0;
    }
	
	public int DisplayId { get; set; }
	
	public int TicketId { get; set; }
	
	public int PreparationOrderId { get; set; }
}

[TypeScriptMessage]
public class PrintPreparationResponse : AbstractMessage
{
}
