/*
 * Settings for one kitchen display: entry direction, status filters, preparation types, button
 * toggles, row count, style rules and a hub URL. The constructor starts every status and type
 * array empty, every button disabled and Rows at 0, with Right direction and Classic visualization
 * mode.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class KitchenDisplayConfigurationDTO
{
	public KitchenDisplayConfigurationDTO()
	{
		PreparationEntryDirection = PreparationEntryDirection.Right;
		ConsolidateLinesOnScreen = false;
		MainStatuses = [];
		SecondaryStatuses = [];
		CounterFilterStatuses = [];
		Rows = 0;
		EnableServePreparationButton = false;
		EnableFinishCookingButton = false;
		EnableStartCookingButton = false;
		EnablePrintOrderButton = false;
		PreparationTypes = [];
		JsonStyleRules = string.Empty;
		HubUrl = string.Empty;
		VisualizationMode = KitchenDisplayVisualizationMode.Classic;
	}

	public PreparationEntryDirection PreparationEntryDirection { get; set; }
	public bool ConsolidateLinesOnScreen { get; set; }
	public TicketLineStatus[] MainStatuses { get; set; }
	public TicketLineStatus[] SecondaryStatuses { get; set; }
	public TicketLineStatus[] CounterFilterStatuses { get; set; }
	/// <summary>
	/// Type is the only property the constructor leaves alone, so it takes the enum's default
	/// value.
	/// </summary>
	public KitchenDisplayType Type { get; set; }
	public PreparationTypeDTO[] PreparationTypes { get; set; }
	public KitchenDisplayVisualizationMode VisualizationMode { get; set; }
	public int Rows { get; set; }
	public bool EnableStartCookingButton { get; set; }
	public bool EnableFinishCookingButton { get; set; }
	public bool EnableServePreparationButton { get; set; }
	public bool EnablePrintOrderButton { get; set; }
	/// <summary>
	/// Holds style rules as a JSON string, empty by default.
	/// </summary>
	public string JsonStyleRules { get; set; }
	public string HubUrl { get; set; }
}
