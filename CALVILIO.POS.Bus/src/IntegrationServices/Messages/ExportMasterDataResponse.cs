/*
 * Reply whose Data string is set to empty in the constructor.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportMasterDataResponse : Common.Messages.AbstractMessage
{
	public ExportMasterDataResponse()
	{
		Data = "";
	}
	public string Data { get; set; }
}
