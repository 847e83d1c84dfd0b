/*
 * Request and response for the pending preparation items of the display named by DisplayId; the
 * request starts with DisplayId 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class GetPendingPreparationsRequest : AbstractMessage
{
	public GetPendingPreparationsRequest()
	{
        DisplayId = 0;
    }
	
	public int DisplayId { get; set; }
}

[TypeScriptMessage]
public class GetPendingPreparationsResponse : AbstractMessage
{
	public GetPendingPreparationsResponse()
	{
		// Starts empty so a response with no pending items still holds an array.
		Items = [];
	}
	
	/// <summary>
	/// Gets or sets the value of Items.
	/// </summary>
	public PreparationItemDTO[] Items { get; set; }
}
