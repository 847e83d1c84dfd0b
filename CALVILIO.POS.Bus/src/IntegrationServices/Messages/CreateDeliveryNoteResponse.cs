/*
 * Reply whose only payload is the Data string, empty rather than null by default.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class CreateDeliveryNoteResponse : Common.Messages.AbstractMessage
{
	public CreateDeliveryNoteResponse()
	{
		Data = string.Empty;
	}

	public string Data { get; set; }
}
