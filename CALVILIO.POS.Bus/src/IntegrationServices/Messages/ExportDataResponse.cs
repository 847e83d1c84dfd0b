/*
 * Reply carrying its output in one Data string, empty by default.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportDataResponse : Common.Messages.AbstractMessage
{
	public ExportDataResponse()
	{
		Data = string.Empty;
	}

	public string Data { get; set; }
}
