/*
 * Holds a product's prices in one price list, plus a variant that groups several of them under one
 * sale format. ProductPriceDTO gives value equality over its prices and its price list.
 * ProductPriceForEditionDTO carries a sale format's name, family, category summary and Prices
 * array, with no logic of its own.
 */
using System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductPriceDTO
    {
        #region Constructors
        public ProductPriceDTO()
        {
            AddinPrice = null;
            MainPrice = null;
            MenuItemPrice = null;
            PriceListId = 0;
            PriceListName = string.Empty;
            PriceListTicketType = TicketType.VatIncluded;
            SpecificVat = null;
        }
        #endregion

        public decimal? AddinPrice { get; set; }
        public decimal? MainPrice { get; set; }
        public int PriceListId { get; set; }
        public string PriceListName { get; set; }
        public TicketType PriceListTicketType { get; set; }
        public decimal? MenuItemPrice { get; set; }
        public VatDTO SpecificVat { get; set; }
        
        /// <summary>
        /// Compares the three prices, PriceListId, PriceListName and PriceListTicketType.
        /// SpecificVat takes no part, so two entries that differ only in it count as equal. Two
        /// null prices are equal, but null and 0 are not.
        /// </summary>
        public bool Equals(ProductPriceDTO obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.AddinPrice.Equals(AddinPrice) && obj.MainPrice.Equals(MainPrice) && obj.PriceListId == PriceListId && Equals(obj.PriceListName, PriceListName) && Equals(obj.PriceListTicketType, PriceListTicketType) && Equals(obj.MenuItemPrice, MenuItemPrice);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (ProductPriceDTO)) return false;
            return Equals((ProductPriceDTO) obj);
        }

        /// <summary>
        /// Uses the same members as Equals and leaves out SpecificVat, so equal instances hash
        /// alike. A null price adds 0, and overflow wraps around because of unchecked.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = (AddinPrice.HasValue ? AddinPrice.Value.GetHashCode() : 0);
                result = (result*397) ^ (MainPrice.HasValue ? MainPrice.Value.GetHashCode() : 0);
                result = (result*397) ^ PriceListId;
                result = (result*397) ^ (PriceListName != null ? PriceListName.GetHashCode() : 0);
                result = (result*397) ^ PriceListTicketType.GetHashCode();
                result = (result*397) ^ (MenuItemPrice.HasValue ? MenuItemPrice.Value.GetHashCode() : 0);
                return result;
            }
        }
    }

    /// <summary>
    /// Groups one sale format's prices across price lists. Prices starts as an empty array.
    /// </summary>
    public class ProductPriceForEditionDTO
    {
        #region Constructors
        public ProductPriceForEditionDTO()
        {
            SaleFormatId = 0;
            SaleFormatName = string.Empty;
            Family = string.Empty;
            Prices = new ProductPriceDTO[0];
            CategorySummary = string.Empty;
        }
        #endregion

        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public string Family { get; set; }
        public string CategorySummary { get; set; }
        public ProductPriceDTO[] Prices { get; set; }
    }
}
