/*
 * Reply that reads as failure by default: Success starts false and ErrorMessage empty.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ImportDataResponse : Common.Messages.AbstractMessage
{
	public ImportDataResponse()
	{
		Success = false;
		ErrorMessage = string.Empty;
	}

	public bool Success { get; set; }
	public string ErrorMessage { get; set; }
}
