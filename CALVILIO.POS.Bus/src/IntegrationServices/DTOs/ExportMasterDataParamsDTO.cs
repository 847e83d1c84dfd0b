/*
 * Types starts as an empty array, unlike ExportDataParamsDTO where it starts null; the category
 * and warehouse ids are nullable and start null.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.DTOs;

public class ExportMasterDataParamsDTO
{
	public ExportMasterDataParamsDTO()
	{
		Types = Array.Empty<string>();
		CategoryIdToFilterProducts = null;
		WarehouseIdToFilterStocks = null;
	}

	public string[] Types { get; set; }

	public int? CategoryIdToFilterProducts { get; set; }
	public int? WarehouseIdToFilterStocks { get; set; }
}
