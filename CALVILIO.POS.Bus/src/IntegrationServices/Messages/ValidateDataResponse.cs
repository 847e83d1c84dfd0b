/*
 * Reply with a Success flag, false by default, and an empty ErrorMessage string.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ValidateDataResponse : Common.Messages.AbstractMessage
{
	public ValidateDataResponse()
	{
		Success = false;
		ErrorMessage = string.Empty;
	}

	public bool Success { get; set; }
	public string ErrorMessage { get; set; }
}
