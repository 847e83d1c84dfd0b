/*
 * Reply carrying one Data string that starts empty rather than null.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportOpenedTicketsResponse : Common.Messages.AbstractMessage
{
	public ExportOpenedTicketsResponse()
	{
		Data = string.Empty;
	}
	
	public string Data { get; set; }
}
