/*
 * Pairs a Serie string, empty by default, with an integer Number starting at 0.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.DTOs;

public class DocumentToProcessDTO
{
	public DocumentToProcessDTO()
	{
		Serie = "";
		Number = 0;
	}

	public string Serie { get; set; }
	public int Number { get; set; }
}
