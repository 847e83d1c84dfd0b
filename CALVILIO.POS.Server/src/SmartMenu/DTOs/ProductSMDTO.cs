/*
 * Two ProductBaseSMDTO variants. A menu has groups of items and prices keyed by int. A product has
 * allergen and note id references, a custom-note flag and its sale formats.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class MenuSMDTO : ProductBaseSMDTO
    {
        public MenuGroupSMDTO[] Groups { get; set; }

        public IDictionary<int, MenuPriceSMDTO> Prices { get; set; }
    }

    public class ProductSMDTO : ProductBaseSMDTO
    {
        public bool AllowCustomNote { get; set; }

        public int[] AllergenIds { get; set; }

        public int[] NoteIds { get; set; }

        public SaleFormatSMDTO[] SaleFormats { get; set; }
    }
}
