/*
 * Parameters whose BusinessDay starts at DateTime.MinValue, while WorkplaceIds and Types start
 * null rather than empty, so readers must null-check both arrays.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.DTOs;

public class ExportDataParamsDTO
{
	public ExportDataParamsDTO()
	{
		BusinessDay = DateTime.MinValue;
		WorkplaceIds = null;
		Types = null;
		IncludeProcessed = false;
	}

	public DateTime BusinessDay { get; set; }
	public int[] WorkplaceIds { get; set; }
	public bool IncludeProcessed { get; set; }
	public string[] Types { get; set; }
}
