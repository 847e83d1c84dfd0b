/*
 * Holds in-memory sample catalogue data: a SampleData aggregate of families, sizes and colors, and
 * ProductData entries that each point back to their FamilyData and carry price, stock, VAT,
 * size/color and offer settings.
 */
using CALVILIO.POS.Domain;
using Accounting = CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public class ProductData
    {
        /// <summary>
        /// Every array starts empty rather than null, so callers can iterate without null checks.
        /// PurchaseVatType starts null, which sends an unset product to the non-General branch of
        /// PurchaseVat.
        /// </summary>
        public ProductData(FamilyData family)
        {
            this.Name = "";
            this.Color = Style.DefaultBackColor;
            this.Image = "";
            this.Family = family;
            this.HasStockControl = true;
            this.PurchaseVatType = null;
            this.Sizes = new string[0];
            this.Colors = new ColorData[0];
            this.PurchaseToSaleUnitFactor = 1M;
        }

        public string Name { get; set; }
        public System.Drawing.Color Color { get; set; }
        public string Image { get; set; }
        public decimal? Price { get; set; }

        public bool HasStockControl { get; internal set; }
        public FamilyData Family { get; set; }

        public VatType? PurchaseVatType { get; internal set; }
        public decimal PurchaseToSaleUnitFactor { get; internal set; }

        public string[] Sizes { get; set; }
        public ColorData[] Colors { get; set; }

        public bool Has2x1Offer { get; set; }
        public bool Has50DiscountOffer { get; set; }

        /// <summary>
        /// Queried from the unit of work's current session on every read. It returns the Vat with
        /// id 4 when PurchaseVatType is General, and id 3 otherwise, including when PurchaseVatType
        /// is null.
        /// </summary>
        public Accounting.Vat PurchaseVat
        {
            get
            {
                return PurchaseVatType == VatType.General
                    ? Stack.Persistence.UnitOfWork.CurrentSession.Get<Accounting.Vat>(4)
                    : Stack.Persistence.UnitOfWork.CurrentSession.Get<Accounting.Vat>(3);
            }
        }

        /// <summary>
        /// Replaces both arrays with the given references and returns the same instance, so it can
        /// be chained after construction.
        /// </summary>
        public ProductData SizesAndColors(string[] sizes, ColorData[] colors)
        {
            Sizes = sizes;
            Colors = colors;
            return this;
        }
    }

    public class SampleData
    {
        public SampleData()
        {
            Families = new FamilyData[0];
            Sizes = new string[0];
            Colors = new ColorData[0];
        }

        public FamilyData[] Families { get; set; }
        public string[] Sizes { get; set; }
        public ColorData[] Colors { get; set; }
    }
}
