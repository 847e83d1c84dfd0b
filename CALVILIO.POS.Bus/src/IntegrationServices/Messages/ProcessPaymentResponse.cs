/*
 * Reply returning its result as one Data string, empty by default.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ProcessPaymentResponse : Common.Messages.AbstractMessage
{
	public ProcessPaymentResponse()
	{
		Data = string.Empty;
	}

	public string Data { get; set; }
}
