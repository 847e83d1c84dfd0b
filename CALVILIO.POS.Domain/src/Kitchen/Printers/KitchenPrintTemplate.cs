/*
 * Stores layout settings for kitchen print-outs and inherits logical deletion from its base
 * entity. A new template starts with grouped lines, 42 columns, regular font, the default split
 * mode and the default language. Its top and bottom margins are 4 and 8 line feeds, and all
 * display flags are off. KitchenCommandOrigin uses a printer's own template in preference to a
 * passed one.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class KitchenPrintTemplate : LogicalDeletionEntity<KitchenPrintTemplate>
    {
        public KitchenPrintTemplate()
        {
            Name = string.Empty;
            SortProductsByFamily = false;
            ShowOrderId = false;
            ShowPLUCodes = false;
            LanguageCode = Language.DEFAULT.Code;
            LineMode = KitchenTemplateLineMode.Grouped;
            Width = KitchenTemplateWidth.Columns42;
            FontSize = KitchenTemplateFontSize.Regular;
            SplitMode = KitchenTemplateSplitPreparationMode.ByDefault;
            // KitchenMessage writes these margins as that many newline characters before and after
            // the message.
            TopMargin = 4;
            BottomMargin = 8;
        }

        public virtual string Name { get; set; }
        
        public virtual bool SortProductsByFamily { get; set; }

        public virtual bool ShowOrderId { get; set; }

        public virtual bool ShowPLUCodes { get; set; }

        public virtual string LanguageCode { get; set; }

        public virtual KitchenTemplateWidth Width { get; set; }

        public virtual KitchenTemplateFontSize FontSize { get; set; }

        public virtual KitchenTemplateLineMode LineMode { get; set; }

        public virtual KitchenTemplateSplitPreparationMode SplitMode { get; set; }

        public virtual int TopMargin { get; set; }

        public virtual int BottomMargin { get; set; }

        public override string ToString()
        {
            // The label shows the Id and Name for display and logs.
            return $"Plantilla de Impresión en Cocina/{Id}: {Name}";
        }
    }
}
