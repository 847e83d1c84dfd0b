/*
 * Carries the settings of one kitchen display between the business layer and an editing screen,
 * with no behaviour beyond its defaults. Chosen values, whether single enums or arrays of picked
 * items, sit next to arrays of offered options, and a caller fills both before showing or saving
 * the form. Since every array starts as an empty array, code reading a fresh instance can
 * enumerate them without null checks, but it sees no options until they are filled.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using global::CALVILIO.Common;
using global::CALVILIO.POS.Common.KitchenDisplays;
using global::CALVILIO.POS.Common.Ordering;
using global::CALVILIO.POS.Common.Restaurant;

/// <summary>
/// Editing form: each chosen value sits beside an Existing array of offered options, e.g. Type with
/// ExistingTypes and PrintMode with ExistingPrintModes.
/// </summary>
public class KitchenDisplayForEditionDTO : IWithIdentity
{
    /// <summary>
    /// Id satisfies IWithIdentity and starts at 0 in the constructor.
    /// </summary>
    public int Id { get; set; }
    public string Name { get; set; }
    public SaleCenterInListDTO[] ExistingSaleCenters { get; set; }
    public PreparationTypeInListDTO[] ExistingPreparationTypes { get; set; }
    public KitchenDisplayType[] ExistingTypes { get; set; }
    public KitchenDisplayType Type { get; set; }
    /// <summary>
    /// Unlike Type, which holds one value, PreparationTypes and SaleCenters hold several picked
    /// items of the same element types as ExistingPreparationTypes and ExistingSaleCenters. Nothing
    /// here checks that a picked item appears among the existing ones.
    /// </summary>
    public PreparationTypeInListDTO[] PreparationTypes { get; set; }
    public SaleCenterInListDTO[] SaleCenters { get; set; }
    public string[] ExistingPrinters { get; set; }
    /// <summary>
    /// PrinterName is a free string, and nothing here matches it against the names in
    /// ExistingPrinters.
    /// </summary>
    public string PrinterName { get; set; }
    public PreparationEntryDirection PreparationEntryDirection { get; set; }
    public PreparationEntryDirection[] ExistingPreparationEntryDirections { get; set; }
    public bool ConsolidateLinesOnScreen { get; set; }
    public PreparationOrderInListDTO[] PreparationOrders { get; set; }
    public PreparationOrderInListDTO[] ExistingPreparationOrders { get; set; }
    public bool ConsolidateLinesOnPrint { get; set; }
    public DisplayPreparationPrintMode PrintMode { get; set; }
    public DisplayPreparationPrintMode[] ExistingPrintModes { get; set; }
    /// <summary>
    /// Held as raw text. Nothing here parses or validates it.
    /// </summary>
    public string JsonStyleRules { get; set; }
    /// <summary>
    /// Three separate status selections share one option list, ExistingLineStatuses. Any of them
    /// may be empty, and nothing here stops a status from appearing in more than one.
    /// </summary>
    public TicketLineStatus[] MainLineStatuses { get; set; }
    public TicketLineStatus[] SecondaryLineStatuses { get; set; }
    public TicketLineStatus[] CounterFilterStatuses { get; set; }
    public TicketLineStatus[] ExistingLineStatuses { get; set; }
    public int Rows { get; set; }
    public bool MarkAsServedOnReadyToServe { get; set; }
    public bool EnableStartCookingButton { get; set; }
    public bool EnableFinishCookingButton { get; set; }
    public bool EnableServePreparationButton { get; set; }
    public bool EnablePrintOrderButton { get; set; }
    /// <summary>
    /// A plain int with no unit conversion or range check here. It starts at 0.
    /// </summary>
    public int AcceptServedPreparationTimeInMinutes { get; set; }
    public KitchenDisplayVisualizationMode VisualizationMode { get; set; }
    public KitchenDisplayVisualizationMode[] ExistingVisualizationModes { get; set; }

    /// <summary>
    /// Every array starts empty and Name and PrinterName start empty. JsonStyleRules is not set and
    /// so stays null. MarkAsServedOnReadyToServe is not set either and starts false.
    /// </summary>
    public KitchenDisplayForEditionDTO()
    {
        this.Id = 0;
        this.Name = string.Empty;
        this.ExistingSaleCenters = [];
        this.ExistingPreparationTypes = [];
        this.ExistingTypes = [];
        // Type, PreparationEntryDirection, PrintMode and VisualizationMode start at named members
        // while their Existing arrays start empty, so on a fresh object each chosen value lies
        // outside its offered options until the arrays are filled.
        this.Type = KitchenDisplayType.Restaurant;
        this.PreparationTypes = [];
        this.SaleCenters = [];
        this.ExistingPrinters = [];
        this.PrinterName = "";
        this.ExistingPreparationEntryDirections = [];
        this.PreparationEntryDirection = PreparationEntryDirection.Left;
        this.ConsolidateLinesOnScreen = false;
        this.ConsolidateLinesOnPrint = false;
        this.ExistingPreparationOrders = [];
        this.PreparationOrders = [];
        this.PrintMode = DisplayPreparationPrintMode.OnComplete;
        this.ExistingPrintModes = [];
        this.MainLineStatuses = [];
        this.SecondaryLineStatuses = [];
        this.CounterFilterStatuses = [];
        this.ExistingLineStatuses = [];
        // Rows starts at 3, the only non-zero number in these defaults.
        this.Rows = 3;
        this.EnableStartCookingButton = false;
        this.EnableFinishCookingButton = false;
        this.EnableServePreparationButton = false;
        this.EnablePrintOrderButton = false;
        this.AcceptServedPreparationTimeInMinutes = 0;
        this.VisualizationMode = KitchenDisplayVisualizationMode.Classic;
        this.ExistingVisualizationModes = [];
    }
}
