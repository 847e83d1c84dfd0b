/*
 * Carries a menu product's editable data together with lookup arrays of families, categories, VAT
 * rates, preparation orders and tags, so one object can both fill an edit form and carry the
 * edited values back. The constructor replaces the collections with empty arrays and most nested
 * objects with new default instances, so code reading a freshly built object finds empty lists
 * rather than nulls. Groups nests MenuGroupForEditionDTO entries, and each entry describes one
 * group with its own name, item cap, preparation order and category.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class MenuForEditionDTO : IWithIdentity
    {
        public MenuForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Family = new FamilyInListDTO();
            Categories = [];
            Vat = new VatDTO();
            Style = new StyleForEditionDTO();
            UseAsDirectSale = false;
            Barcodes = [];
            PriceLookUpCode = string.Empty;
            Groups = [];
            ExistingCategories = [];
            ExistingFamilies = [];
            ExistingVats = [];
            Prices = [];
            SaleableAsMain = false;
            ExistingPreparationOrders = [];
            BarcodeSummary = "";
            Tag = "";
            DocumentText = new TranslatableStringDTO();
            PreparationText = new TranslatableStringDTO();
            DataSheet = new ProductDataSheetForEditionDTO();
            ExistingTags = [];
            Tags = [];
            HasRestrictedAvailability = false;
        }
        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        /// <summary>
        /// Selected values sit beside matching Existing arrays of the same type, for example Family
        /// with ExistingFamilies and Vat with ExistingVats, and each side is its own array.
        /// </summary>
        public FamilyInListDTO Family { get; set; }
        public CategoryInListDTO[] Categories { get; set; }
        public VatDTO Vat { get; set; }
        public StyleForEditionDTO Style { get; set; }
        public bool UseAsDirectSale { get; set; }
        public string[] Barcodes { get; set; }
        public string PriceLookUpCode { get; set; }
        public MenuGroupForEditionDTO[] Groups { get; set; }
        public FamilyInListDTO[] ExistingFamilies { get; set; }
        public CategoryInListDTO[] ExistingCategories { get; set; }
        public VatDTO[] ExistingVats { get; set; }
        public ProductPriceDTO[] Prices { get; set; }
        public bool SaleableAsMain { get; set; }
        public PreparationOrderDTO[] ExistingPreparationOrders { get; set; }
        /// <summary>
        /// BarcodeSummary is a separate string from Barcodes, and nothing here derives one from the
        /// other.
        /// </summary>
        public string BarcodeSummary { get; set; }
        public string Tag { get; set; }
        public TranslatableStringDTO PreparationText { get; set; }
        public TranslatableStringDTO DocumentText { get; set; }
        public ProductDataSheetForEditionDTO DataSheet { get; set; }
        public DigitalMenuItemExtraInfoForEditionDTO ExtraInfo { get; set; }
        public ProductTagInListDTO[] Tags { get; set; }
        public ProductTagInListDTO[] ExistingTags { get; set; }
        public bool HasRestrictedAvailability { get; set; }
    }

    public class MenuGroupForEditionDTO
    {
        public MenuGroupForEditionDTO()
        {
            Name = new TranslatableStringDTO();
            // A new group allows one item by default, so a caller that wants a different cap must
            // set MaxItems explicitly.
            MaxItems = 1;
            PreparationOrder = new PreparationOrderDTO();
            ItemsCategory = new CategoryInListDTO();
        }
        public TranslatableStringDTO Name { get; set; }
        public int MaxItems { get; set; }
        public PreparationOrderDTO PreparationOrder { get; set; }
        public CategoryInListDTO ItemsCategory { get; set; }
    }
}
