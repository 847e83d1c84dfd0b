/*
 * Holds the editable form of a kitchen print template. It has the same settings and option arrays
 * as the plain template object, plus a name, a list of available split modes and top and bottom
 * margins. The constructor gives every field a non-null default, with each option array empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using global::CALVILIO.Common;
using global::CALVILIO.POS.Common.KitchenDisplays;
using global::CALVILIO.POS.Common.Ordering;

public class KitchenPrintTemplateForEditionDTO : IWithIdentity
{
    public int Id { get; set; }
    public string Name { get; set; }
    public bool SortProductsByFamily { get; set; }
    public bool ShowOrderId { get; set; }
    public bool ShowPLUCodes { get; set; }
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
    /// Unlike the plain template, split mode here has its own list of choices for the editor to
    /// offer.
    /// </summary>
    public KitchenTemplateSplitPreparationMode[] AvailableSplitModes { get; set; }
    /// <summary>
    /// The margins are plain integers starting at 0, with no bounds or unit enforced by this class.
    /// </summary>
    public int TopMargin { get; set; }
    public int BottomMargin { get; set; }

    public KitchenPrintTemplateForEditionDTO()
    {
        this.Id = 0;
        this.Name = string.Empty;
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
        this.AvailableSplitModes = [];
        this.TopMargin = 0;
        this.BottomMargin = 0;
    }
}
