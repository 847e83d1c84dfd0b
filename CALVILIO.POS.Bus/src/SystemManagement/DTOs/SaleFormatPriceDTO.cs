/*
 * Holds the prices of one sale format in one price list: optional addin, main and menu item
 * prices, the price list's id, name and ticket type, and the sale format's id and name. A public
 * typed Equals compares all eight properties, and the object override forwards to it after a null,
 * identity and exact-type check. GetHashCode mixes the same eight in another order, which does not
 * affect consistency with Equals.
 */
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleFormatPriceDTO
    {
        public SaleFormatPriceDTO()
        {
            AddinPrice           = null;
            MainPrice            = null;
            MenuItemPrice        = null;
            PriceListId          = 0;
            PriceListName        = string.Empty;
            PriceListTicketType  = TicketType.VatIncluded;
            SaleFormatId         = 0;
            SaleFormatName       = "";
        }

        public decimal?   AddinPrice            { get; set; }
        public decimal?   MainPrice             { get; set; }
        public int        PriceListId           { get; set; }
        public string     PriceListName         { get; set; }
        public TicketType PriceListTicketType   { get; set; }
        public decimal?   MenuItemPrice         { get; set; }
        public int        SaleFormatId          { get; set; }
        public string     SaleFormatName        { get; set; }
        
        public bool Equals(SaleFormatPriceDTO obj)
        {
            if (obj == null)            return false;
            if (ReferenceEquals(this,obj)) return true;

            // Nullable decimal Equals treats two nulls as equal and a null against a value as
            // unequal; values compare as decimals, so 5.0 matches 5.00. The two-argument Equals
            // calls are the static object.Equals, which boxes the int and enum values and compares
            // them by value.
            return  obj.AddinPrice.Equals(this.AddinPrice) &&
                    obj.MainPrice.Equals(this.MainPrice) &&
                    obj.PriceListId==this.PriceListId &&
                    Equals(obj.PriceListName, this.PriceListName) &&
                    Equals(obj.PriceListTicketType, this.PriceListTicketType) &&
                    Equals(obj.MenuItemPrice, this.MenuItemPrice) &&
                    Equals(obj.SaleFormatId, this.SaleFormatId) &&
                    Equals(obj.SaleFormatName, this.SaleFormatName);
        }

        public override bool Equals (object obj)
        {
            if (obj == null)            return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type test, so through this overload an instance of a derived type never equals
            // one of this type.
            if (obj.GetType() != typeof(SaleFormatPriceDTO)) return false;

            return Equals((SaleFormatPriceDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null price adds 0 to the mix; Equals still separates null from any value.
                int hashCode = this.AddinPrice.HasValue ? this.AddinPrice.Value.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (this.MainPrice.HasValue ? this.MainPrice.Value.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.PriceListId);
                hashCode = (hashCode * 397) ^ (this.SaleFormatId);
                hashCode = (hashCode * 397) ^ (SaleFormatName != null ? SaleFormatName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.PriceListName != null ? this.PriceListName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ PriceListTicketType.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.MenuItemPrice.HasValue ? this.MenuItemPrice.Value.GetHashCode() : 0);
                return hashCode;
            }
        }
                
    }
}
