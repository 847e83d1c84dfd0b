/*
 * Processes a documents request and returns a documents response.
 */
using CALVILIO.POS.Bus.IntegrationServices.Messages;

namespace CALVILIO.POS.Server.Services
{
	public interface IProcessDocumentsService
	{
		ProcessDocumentsResponse Process(ProcessDocumentsRequest request);
	}
}
