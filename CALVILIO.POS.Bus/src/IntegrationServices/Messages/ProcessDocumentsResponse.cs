/*
 * Success starts false and ErrorMessage empty, so an untouched reply reads as unsuccessful.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ProcessDocumentsResponse : Common.Messages.AbstractMessage
{
	public ProcessDocumentsResponse()
	{
		Success = false;
		ErrorMessage = string.Empty;
	}

	public bool Success { get; set; }
	public string ErrorMessage { get; set; }
}
