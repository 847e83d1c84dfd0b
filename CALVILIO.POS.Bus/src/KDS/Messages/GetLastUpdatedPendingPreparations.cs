/*
 * Request and response for the pending preparation items of one display; the response returns its
 * items in Items, which starts as an empty array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class GetLastUpdatedPendingPreparationsRequest : AbstractMessage
{
	public GetLastUpdatedPendingPreparationsRequest()
	{
        DisplayId = 0;
    }
	
	public int DisplayId { get; set; }
	
	/// <summary>
	/// This flag gets no value in the constructor, so it starts as false, the default for bool.
	/// </summary>
	public bool IncludeSiblingItems { get; set; }
}

[TypeScriptMessage]
public class GetLastUpdatedPendingPreparationsResponse : AbstractMessage
{
	public GetLastUpdatedPendingPreparationsResponse()
	{
		Items = [];
	}
	
	/// <summary>
	/// Gets or sets the value of Items.
	/// </summary>
	public PreparationItemDTO[] Items { get; set; }
}
