/*
 * Reply with a single Data string, initialised to empty.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportProductImagesResponse : Common.Messages.AbstractMessage
{
	public ExportProductImagesResponse()
	{
		Data = "";
	}
	public string Data { get; set; }
}
