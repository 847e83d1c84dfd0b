/*
 * Pairs a request message that has no fields with a response that carries one string.
 */
namespace CALVILIO.POS.Bus.Common.Messages;

public class GetEncryptedCustomerInformationRequest : AbstractMessage
{}

public class GetEncryptedCustomerInformationResponse : AbstractMessage
{
	public GetEncryptedCustomerInformationResponse()
	{
		// Starts as an empty string rather than null.
		this.Information = "";
	}
	
	public string Information { get; set; }
}
