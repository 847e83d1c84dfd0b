/*
 * Request naming a display by id, 0 by default, with TicketPreparationLineDTO groups starting as
 * an empty array.
 */
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class UndoPreparationRequest : Common.Messages.AbstractMessage
{
	public UndoPreparationRequest()
	{
		DisplayId = 0;
		Lines = [];
	}

	public int DisplayId { get; set; }
	public TicketPreparationLineDTO[] Lines { get; set; }
}
