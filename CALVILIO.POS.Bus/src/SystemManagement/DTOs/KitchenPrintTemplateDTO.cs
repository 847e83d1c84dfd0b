/*
 * Carries a kitchen print template's display settings, each current choice alongside arrays
 * listing the options it may take. The constructor sets the cheapest neutral defaults and empty
 * option arrays, so no array is null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using global::CALVILIO.Common;
using global::CALVILIO.POS.Common.KitchenDisplays;
using global::CALVILIO.POS.Common.Ordering;

public class KitchenPrintTemplateDTO : IWithIdentity
{
    public int Id { get; set; }
    public bool SortProductsByFamily { get; set; }
    public bool ShowOrderId { get; set; }
    public bool ShowPLUCodes { get; set; }
    /// <summary>
    /// Each selected value (Language, LineMode, Width, FontSize) has a matching Available array,
    /// and nothing here checks that the selection appears in it.
    /// </summary>
    public string[] AvailableLanguages { get; set; }
    public string Language { get; set; }
    public KitchenTemplateLineMode LineMode { get; set; }
    public KitchenTemplateWidth Width { get; set; }
    public KitchenTemplateWidth[] AvailableWidths { get; set; }
    public KitchenTemplateFontSize FontSize { get; set; }
    public KitchenTemplateFontSize[] AvailableFontSizes { get; set; }
    public KitchenTemplateLineMode[] AvailableLineModes { get; set; }
    public KitchenTemplateSplitPreparationMode SplitMode { get; set; }

    /// <summary>
    /// A new instance starts with all flags off, the AsTicket line mode, the Columns33 width, the
    /// Regular font size and the ByDefault split mode, and with no options offered.
    /// </summary>
    public KitchenPrintTemplateDTO()
    {
        this.Id = 0;
        this.SortProductsByFamily = false;
        this.ShowOrderId = false;
        this.ShowPLUCodes = false;
        this.LineMode = KitchenTemplateLineMode.AsTicket;
        this.Language = "";
        this.AvailableLanguages = [];
        this.Width = KitchenTemplateWidth.Columns33;
        this.AvailableWidths = [];
        this.FontSize = KitchenTemplateFontSize.Regular;
        this.AvailableFontSizes = [];
        this.AvailableLineModes = [];
        this.SplitMode = KitchenTemplateSplitPreparationMode.ByDefault;
    }
}
