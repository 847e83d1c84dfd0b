/*
 * Request holding one Data string, empty rather than null by default.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ValidateDataRequest : Common.Messages.AbstractMessage
{
	public ValidateDataRequest()
	{
		Data = string.Empty;
	}

	public string Data { get; set; }
}
