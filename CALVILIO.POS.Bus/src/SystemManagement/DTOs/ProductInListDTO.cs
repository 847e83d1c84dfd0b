/*
 * Represents one product row in a list, built either empty or from a flat set of column values.
 * The column constructor HTML-decodes the text summaries, turns short flags into booleans, splits
 * the barcode summary into a Barcodes array, and builds LabelLines from a single string. Equality
 * and the hash depend on Id alone, so two rows for the same product match even if other columns
 * differ.
 */
using System;
using CALVILIO.Common;
using System.Linq;
using System.Web;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductInListDTO : IWithIdentity
    {
        #region Constructor
        /// <summary>
        /// Members not set here keep their type defaults: FamilyId, BaseSaleFormatId and the
        /// preparation ids are 0, the preparation names are null, and PreparationTimeInMinutes is
        /// null.
        /// </summary>
        public ProductInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Family = string.Empty;
            CategorySummary = string.Empty;
            Vat = string.Empty;
            SaleableAsMain = false;
            SaleableAsAddin = false;
            Prices = new ProductPriceDTO[0];
            Barcodes = new string[0];
            BarcodeSummary = "";
            PLU = "";
            Origin = ProductOrigin.Inventory;
            PurchaseVat = string.Empty;
            ImageId = Guid.Empty;
            LabelLines = new string[0];
            CostPriceMode = CostPriceMode.ByWarehouse;
        }

        /// <summary>
        /// Prices is not among the parameters, so it starts empty in this constructor as well.
        /// </summary>
        public ProductInListDTO(int id, int baseSaleFormatId, string name, int familyId, string family, short saleableAsMain, short saleableAsAddin, string vat, string barcodeSummary, string categorySummary, int preparationTypeId, string preparationTypeName, int preparationOrderId, string preparationOrderName, string plu, ProductOrigin origin, string purchaseVat, string labelLines, Guid imageId, CostPriceMode costPriceMode, StockControlMode stockControlMode, int? preparationTimeInMinutes)
        {
            // Decode before anything reads the summaries, so Barcodes, BarcodeSummary and
            // CategorySummary all hold plain text. For example, "A&amp;B" becomes "A&B".
            barcodeSummary = HttpUtility.HtmlDecode(barcodeSummary);
            categorySummary = HttpUtility.HtmlDecode(categorySummary);

            Id = id;
            Name = name;
            FamilyId = familyId;
            Family = family;
            Vat = vat;
            CategorySummary = categorySummary;
            BaseSaleFormatId = baseSaleFormatId;
            // Convert.ToBoolean on a short gives false for 0 and true for any other value, so both
            // 1 and -1 become true.
            SaleableAsMain = Convert.ToBoolean(saleableAsMain);
            SaleableAsAddin = Convert.ToBoolean(saleableAsAddin);
            // The decoded summary is split on commas and each piece is trimmed, so "111, 222 ,333"
            // becomes ["111","222","333"]. An empty summary gives one empty string, not an empty
            // array. BarcodeSummary keeps the whole decoded text unchanged.
            Barcodes = barcodeSummary.Split(',').Select(x => x.Trim()).ToArray();
            BarcodeSummary = barcodeSummary;
            PreparationTypeId = preparationTypeId;
            PreparationTypeName = preparationTypeName;
            PreparationOrderId = preparationOrderId;
            PreparationOrderName = preparationOrderName;
            PLU = plu;
            Origin = origin;
            PurchaseVat = purchaseVat;
            // ProductLabelLinesFactory builds the LabelLines array from the single labelLines
            // string.
            LabelLines = ProductLabelLinesFactory.Create(labelLines);
            ImageId = imageId;
            CostPriceMode = costPriceMode;
            Prices = System.Array.Empty<ProductPriceDTO>();
            
            StockControlMode = stockControlMode;
            PreparationTimeInMinutes = preparationTimeInMinutes;
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public string Family { get; set; }
        public string CategorySummary { get; set; }
        public string Vat { get; set; }
        public bool SaleableAsMain { get; set; }
        public bool SaleableAsAddin { get; set; }
        public ProductPriceDTO[] Prices { get; set; }
        public string[] Barcodes { get; set; }
        public int BaseSaleFormatId { get; set; }
        public string BarcodeSummary { get; set; }
        public int PreparationTypeId { get; set; }
        public string PreparationTypeName { get; set; }
        public int PreparationOrderId { get; set; }
        public string PreparationOrderName { get; set; }
        public string PLU { get; set; }
        public int FamilyId { get; set; }
        public ProductOrigin Origin { get; set; }
        public string PurchaseVat{ get; set; }
        public Guid ImageId { get; set; }
        public string[] LabelLines { get; set; }
        public CostPriceMode CostPriceMode { get; set; }
        public StockControlMode StockControlMode { get; set; }
        public int? PreparationTimeInMinutes { get; set; }
        #endregion

        /// <summary>
        /// Only Id is compared. Two rows with Id 7 but different names are equal, which matches a
        /// GetHashCode that returns Id.
        /// </summary>
        public bool Equals(ProductInListDTO other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.Id == Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type is checked exactly, so an instance of a subclass is never equal to a
            // ProductInListDTO.
            if (obj.GetType() != typeof(ProductInListDTO)) return false;
            return Equals((ProductInListDTO) obj);
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
