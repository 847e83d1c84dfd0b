/*
 * Holds one product as sold on a ticket line: its name, price, VAT and surcharge, sale format,
 * price list, print mode, and optional preparation options, lot, size, colour and cost price. The
 * object never changes after construction. Every Change or Set method and Clone builds a new
 * instance through the full public constructor, so each copy passes the same precondition checks
 * again. The three static factories fix the product type and, with it, the group-name rule. Absent
 * optional parts are stored as null inside the object, but the properties hand back the matching
 * Null objects, so callers never see null for them.
 */
using System;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Ordering
{
    public class SoldProduct
    {
        private readonly decimal price;
        private readonly string productName;
        private readonly int vatId;
        private readonly decimal vatRate;
        private readonly int priceListId;
        private readonly ProductPrintMode printMode;
        private readonly decimal surchargeRate;
        private readonly int saleFormatId;
        private readonly string saleFormatName;
        /// <summary>
        /// A null preparation options value means none were given, and the property below turns it
        /// into PreparationOptions.Null.
        /// </summary>
        private readonly decimal saleFormatRatio;
        /// <summary>
        /// This stays null until ChangeCostPrice supplies a value; all three static factories pass
        /// null here.
        /// </summary>
        private readonly decimal? costPrice;
        private readonly Common.Ordering.SoldProductType type;
        /// <summary>
        /// Empty for every type except MenuItem, which must have a non-empty name, as the
        /// constructor enforces.
        /// </summary>
        private readonly string groupName;
        private readonly PreparationOptions preparationOptions;
        /// <summary>
        /// The lot, size and colour are stored as null when absent; the constructor maps their Null
        /// objects to null and the getters map null back.
        /// </summary>
        private readonly SoldLot lot;
        private readonly Size size;
        private readonly Color color;

        /// <summary>
        /// Leaves every field at its default value and skips all the constructor checks below.
        /// </summary>
        internal SoldProduct(){/*Para NH*/}

        /// <summary>
        /// Builds the header of a menu: an empty group name, no lot, no cost price, and Size.Null
        /// with Color.Null, which satisfies the size/colour pairing check.
        /// </summary>
        public static SoldProduct MenuHeader(
            int saleFormatId,
            string saleFormatName,
            decimal saleFormatRatio,
            string productName,
            decimal price,
            int vatId,
            decimal vatRate,
            decimal surchargeRate,
            PreparationOptions preparationOptions,
            int priceListId,
            ProductPrintMode printMode)
        {
            return new SoldProduct(
                saleFormatId,
                saleFormatName,
                saleFormatRatio,
                productName,
                price,
                vatId,
                vatRate,
                surchargeRate,
                preparationOptions,
                priceListId,
                printMode,
                Common.Ordering.SoldProductType.MenuHeader,
                "",
                null,
                null,
                Size.Null,
                Color.Null);
        }

        /// <summary>
        /// Builds a product inside a menu; groupName must be non-empty or the constructor's
        /// group-name precondition fails.
        /// </summary>
        public static SoldProduct MenuItem(
            int saleFormatId,
            string saleFormatName,
            decimal saleFormatRatio,
            string productName,
            decimal price,
            int vatId,
            decimal vatRate,
            decimal surchargeRate,
            PreparationOptions preparationOptions,
            int priceListId,
            ProductPrintMode printMode, 
            string groupName,
            SoldLot lot,
            Size size,
            Color color)
        {
            return new SoldProduct(
                saleFormatId,
                saleFormatName,
                saleFormatRatio,
                productName,
                price,
                vatId,
                vatRate,
                surchargeRate,
                preparationOptions,
                priceListId,
                printMode,
                Common.Ordering.SoldProductType.MenuItem,
                groupName,
                lot,
                null,
                size, 
                color);
        }

        /// <summary>
        /// Builds an ordinary product with an empty group name and no cost price; size and colour
        /// must be both set or both Null.
        /// </summary>
        public static SoldProduct Standard(
            int saleFormatId,
            string saleFormatName,
            decimal saleFormatRatio,
            string productName,
            decimal price,
            int vatId,
            decimal vatRate,
            decimal surchargeRate,
            PreparationOptions preparationOptions,
            int priceListId,
            ProductPrintMode printMode, 
            SoldLot lot,
            Size size,
            Color color)
        {
            return new SoldProduct(
                saleFormatId,
                saleFormatName,
                saleFormatRatio,
                productName,
                price,
                vatId,
                vatRate,
                surchargeRate,
                preparationOptions,
                priceListId,
                printMode,
                Common.Ordering.SoldProductType.Standard,
                "",
                lot,
                null,
                size,
                color);
        }

        public SoldProduct(
            int saleFormatId,
            string saleFormatName,
            decimal saleFormatRatio,
            string productName, 
            decimal price, 
            int vatId, 
            decimal vatRate, 
            decimal surchargeRate, 
            PreparationOptions preparationOptions, 
            int priceListId,
            ProductPrintMode printMode,
            Common.Ordering.SoldProductType type, 
            string groupName,
            SoldLot lot,
            decimal? costPrice, 
            Size size, 
            Color color)
        {
            // This check must come first, because the next check reads groupName.Length.
            CALVILIO.Common.DBC.Check.Require(groupName != null, "El nombre del grupo no puede ser nulo");
            // && binds tighter than ||, so this reads as (non-empty name and MenuItem) or (empty
            // name and not MenuItem). For example, a Standard product with group "Drinks" fails,
            // and so does a MenuItem with "".
            CALVILIO.Common.DBC.Check.Require(groupName.Length > 0 && type == Common.Ordering.SoldProductType.MenuItem || 
                                     (groupName.Length == 0 && type != Common.Ordering.SoldProductType.MenuItem),"Sólo los MenuItem pueden llevar un GroupName");
            // Passes when both are Null or both are set; a size without a colour, or a colour
            // without a size, is rejected.
            CALVILIO.Common.DBC.Check.Require(Equals(color, Color.Null) == Equals(size, Size.Null), "Talla y color deben tener valores o ser ambos null");
            // Options whose Order and Type are both Null carry no information, so they collapse to
            // null and are stored the same way as absent options.
            if (preparationOptions != null && preparationOptions.Order == PreparationOrder.Null && preparationOptions.Type == PreparationType.Null)
                preparationOptions = null;

            this.priceListId = priceListId;
            this.vatId = vatId;
            this.productName = productName;
            this.price = price;
            this.vatRate = vatRate;
            this.printMode = printMode;
            this.surchargeRate = surchargeRate;
            this.saleFormatId = saleFormatId;
            this.saleFormatName = saleFormatName;
            this.saleFormatRatio = saleFormatRatio;
            this.type = type;
            this.groupName = groupName;
            // Options equal to PreparationOptions.Null are also stored as null. This way the
            // getter, Equals and GetHashCode see one representation for "no options".
            this.preparationOptions = preparationOptions == PreparationOptions.Null ? null : preparationOptions;
            this.costPrice = costPrice;
            this.lot = Equals(lot, SoldLot.Null) ? null : lot;
            this.size = Equals(size, Size.Null) ? null : size;
            this.color = Equals(color, Color.Null) ? null : color;
        }

        public string ProductName
        {
            get { return productName; }
        }

        public decimal Price
        {
            get { return price; }
        }

        public string GroupName
        {
            get { return groupName; }
        }

        public ProductPrintMode PrintMode
        {
            get { return printMode; }
        }

        public decimal SurchargeRate
        {
            get { return surchargeRate; }
        }

        public int VatId
        {
            get { return vatId; }
        }

        public decimal VatRate
        {
            get { return vatRate; }
        }

        public PreparationOptions PreparationOptions
        {
            // Never returns null; absent options come back as PreparationOptions.Null.
            get { return preparationOptions ?? PreparationOptions.Null; }
        }

        public int PriceListId
        {
            get { return priceListId; }
        }

        public int SaleFormatId
        {
            get { return saleFormatId; }
        }

        public string SaleFormatName
        {
            get { return saleFormatName; }
        }

        public decimal SaleFormatRatio
        {
            get { return saleFormatRatio; }
        }

        public Common.Ordering.SoldProductType Type
        {
            get { return type; }
        }

        public SoldLot Lot
        {
            get { return lot ?? SoldLot.Null; }
        }
        public Size Size
        {
            get {return size ?? Size.Null; }
        }
        public Color Color
        {
            get {return color ?? Color.Null; }
        }
        
        /// <summary>
        /// A product is printed if it is a MenuItem, if its mode is Always, or if its price is not
        /// zero. For example, a Standard product priced 0 whose mode is not Always gives false.
        /// </summary>
        public bool MustBePrinted
        {
            get{return Type == Common.Ordering.SoldProductType.MenuItem || 
                       PrintMode == ProductPrintMode.Always || 
                       price != 0;}
        }

        /// <summary>
        /// Reads through the PreparationOptions property, so a product without options yields the
        /// Type of PreparationOptions.Null instead of dereferencing null.
        /// </summary>
        public Ordering.PreparationType PreparationType
        {
            get { return PreparationOptions.Type; }
        }

        public Ordering.PreparationOrder PreparationOrder
        {
            get { return PreparationOptions.Order; }
        }

        public decimal? CostPrice
        {
            get { return costPrice; }
        }

        /// <summary>
        /// The calculator is called once with this product's sale format id, and its result becomes
        /// the new cost price. All other values are copied unchanged.
        /// </summary>
        public SoldProduct ChangeCostPrice(Func<int, decimal> costPriceCalculator)
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                Price,
                VatId,
                VatRate,
                SurchargeRate,
                preparationOptions,
                PriceListId,
                PrintMode,
                Type,
                GroupName,
                Lot,
                costPriceCalculator(saleFormatId),
                Size,
                Color);
        }
        
        /// <summary>
        /// Only the price changes. The raw preparationOptions field, which may be null, is passed
        /// on, and the constructor accepts null.
        /// </summary>
        public SoldProduct ChangePrice(decimal newPrice)
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                newPrice,
                VatId,
                VatRate,
                SurchargeRate,
                preparationOptions,
                PriceListId,
                PrintMode,
                Type,
                GroupName,
                Lot,
                CostPrice,
                Size,
                Color);
        }

        /// <summary>
        /// Turns the copy into a MenuItem with the given group and price. An empty groupName
        /// violates the constructor's group-name rule.
        /// </summary>
        public SoldProduct ChangeToMenuItem(string groupName, decimal price)
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                price,
                VatId,
                VatRate,
                SurchargeRate,
                preparationOptions,
                PriceListId,
                PrintMode,
                Common.Ordering.SoldProductType.MenuItem,
                groupName,
                Lot,
                CostPrice,
                Size,
                Color);
        }

        /// <summary>
        /// Passing SoldLot.Null, or a lot equal to it, leaves the copy with no lot.
        /// </summary>
        public SoldProduct SetLot(SoldLot lot)
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                Price,
                VatId,
                VatRate,
                SurchargeRate,
                preparationOptions,
                PriceListId,
                PrintMode,
                Type,
                GroupName,
                lot,
                CostPrice,
                Size,
                Color);
        }
        
        /// <summary>
        /// If both arguments are their Null values, the constructor collapses the new options to
        /// null.
        /// </summary>
        public SoldProduct ChangePreparationOptions(PreparationType preparationType, PreparationOrder preparationOrder)
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                Price,
                VatId,
                VatRate,
                SurchargeRate,
                new PreparationOptions(preparationType, preparationOrder),
                PriceListId,
                PrintMode,
                Type,
                GroupName,
                Lot,
                CostPrice,
                Size,
                Color);
        }

        /// <summary>
        /// The VAT id, VAT rate and surcharge rate all come from the given Vat. The price is kept
        /// as it is and is not recalculated.
        /// </summary>
        public SoldProduct ChangeVat(Vat vat)
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                Price,
                vat.Id,
                vat.VatRate,
                vat.SurchargeRate,
                preparationOptions,
                PriceListId, 
                PrintMode, 
                Type, 
                GroupName, 
                Lot, 
                costPrice,
                Size,
                Color);
        }

        /// <summary>
        /// Produces an equal but separate instance. Because lot, size and colour are passed through
        /// their properties, Null objects go back in and are stored again as null.
        /// </summary>
        public SoldProduct Clone()
        {
            return new SoldProduct(
                SaleFormatId,
                SaleFormatName,
                SaleFormatRatio,
                ProductName,
                Price,
                VatId,
                VatRate,
                SurchargeRate,
                preparationOptions,
                PriceListId,
                PrintMode,
                Type,
                GroupName,
                Lot,
                costPrice,
                Size,
                Color);
        }

        /// <summary>
        /// This is a field-by-field comparison. Lot, size and colour are not among the compared
        /// fields, so two products that differ only in those compare equal.
        /// </summary>
        public bool Equals(SoldProduct other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Decimal fields are compared with ==, so values such as 2.5 and 2.50 count as equal.
            return other.price == price &&
                   Equals(other.productName, productName) &&
                   other.vatId == vatId &&
                   other.vatRate == vatRate &&
                   other.priceListId == priceListId &&
                   Equals(other.printMode, printMode) &&
                   other.surchargeRate == surchargeRate &&
                   other.saleFormatId == saleFormatId &&
                   Equals(other.saleFormatName, saleFormatName) &&
                   other.saleFormatRatio == saleFormatRatio &&
                   Equals(costPrice, other.costPrice) &&
                   Equals(other.type, type) &&
                   Equals(other.groupName, groupName) &&
                   Equals(other.preparationOptions, preparationOptions);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so an instance of a derived type never equals a
            // SoldProduct.
            if (obj.GetType() != typeof (SoldProduct))
                return false;

            return Equals((SoldProduct)obj);
        }

        /// <summary>
        /// Each step multiplies the running value by 397 and XORs in the next field's hash. It
        /// covers the same fields as Equals, so products that compare equal always share a hash
        /// code.
        /// </summary>
        public override int GetHashCode()
        {
            int result = price.GetHashCode();
            result = (result * 397) ^ (productName != null ? productName.GetHashCode() : 0);
            result = (result * 397) ^ vatId;
            result = (result * 397) ^ vatRate.GetHashCode();
            result = (result * 397) ^ priceListId;
            result = (result * 397) ^ (preparationOptions == null ? 0 : preparationOptions.GetHashCode());
            result = (result * 397) ^ printMode.GetHashCode();
            result = (result * 397) ^ surchargeRate.GetHashCode();
            result = (result * 397) ^ saleFormatId;
            result = (result * 397) ^ (saleFormatName != null ? saleFormatName.GetHashCode() : 0);
            result = (result * 397) ^ saleFormatRatio.GetHashCode();
            result = (result * 397) ^ (costPrice.HasValue ? costPrice.Value.GetHashCode() : 0);
            result = (result * 397) ^ type.GetHashCode();
            result = (result * 397) ^ (groupName != null ? groupName.GetHashCode() : 0);
            return result;
        }

        /// <summary>
        /// With sale format 3 named "Half" and product "Coffee", this returns "SoldProduct/3: Half
        /// (Product: Coffee)".
        /// </summary>
        public override string ToString()
        {
            return String.Format("SoldProduct/{0}: {1} (Product: {2})", SaleFormatId, SaleFormatName, ProductName);
        }
    }
}
