/*
 * Id and SaleCenterId are nullable and start null, GlobalId starts as Guid.Empty and
 * SaleLocationName as an empty string.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.DTOs;

public class ExportOpenedTicketsParamsDTO
{
	public ExportOpenedTicketsParamsDTO()
	{
		Id = null;
		GlobalId = Guid.Empty;
		SaleCenterId = null;
		SaleLocationName = string.Empty;
	}
	
	public int? Id { get; set; }
	public Guid GlobalId { get; set; }
	public int? SaleCenterId { get; set; }
	public string SaleLocationName { get; set; }
}
