/*
 * Request listing DocumentToProcessDTO entries, an empty array by default, with an optional Date
 * that starts null.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ProcessDocumentsRequest : Common.Messages.AbstractMessage
{
	public ProcessDocumentsRequest()
	{
		Documents = new DocumentToProcessDTO[0];
		Date = null;
	}

	public DocumentToProcessDTO[] Documents { get; set; }
	public DateTime? Date { get; set; }
}
